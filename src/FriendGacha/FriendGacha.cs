/*
 * Typed wrappers over Photon LoadBalancing players and rooms for the friend gacha, which read and
 * write custom properties by string key. GamePlayer also carries friend stats and a sprite as
 * plain fields that are not custom properties.
 */
using UnityEngine;
using ExitGames.Client.Photon.LoadBalancing;
using ExitGames.Client.Photon;

namespace FriendGacha {
  public class GamePlayer : Player {
    public UserData.FriendStatInfo FriendStat = new UserData.FriendStatInfo();
    public GameObject sprite;
    
    public GamePlayer(string name, int actorID, bool isLocal, Hashtable playerProperties) : base(name, actorID, isLocal, playerProperties)
    {
    }

    /// <summary>
    /// Bet, Demo and BonusLevel can be set; the other player properties are read-only here.
    /// </summary>
    public bool Bet {
      get { return this.GetProperty<bool>("Bet", false); }
      set { this.SetProperty<bool>("Bet", value); }
    }
    public bool Demo {
      get { return this.GetProperty<bool>("Demo", false); }
      set { this.SetProperty<bool>("Demo", value); }
    }

    public int BonusLevel {
      get { return this.GetProperty<int>("BonusLevel", 0); }
      set { this.SetProperty<int>("BonusLevel", value); }
    }
    
    public int FangCardId {
      get { return this.GetProperty<int>("FangCardId", 0); }
    }
		
    public int UserId {
      get { return this.GetProperty<int>("UserId", 0); }
    }
    
    public string DeviceId {
      get { return this.GetProperty<string>("DeviceId", string.Empty); }
    }
    
    /// <summary>
    /// HomeLevel and UserCode default to 1 when unset; the other numbers default to 0.
    /// </summary>
    public int HomeLevel {
      get { return this.GetProperty<int>("HomeLevel", 1); }
    }

    public int UserCode {
      get { return this.GetProperty<int>("UserCode", 1); }
    }


    /// <summary>
    /// Returns the stored value only when the entry is non-null and of type T. A missing key or a
    /// value of another type yields defaultValue, so a string stored under "Bet" reads as false.
    /// </summary>
    private T GetProperty<T>(string name, T defaultValue) {
      if (this.CustomProperties[name] != null && this.CustomProperties[name] is T) {
        return (T)this.CustomProperties[name];
      }
      
      return defaultValue;
    }
    
    /// <summary>
    /// Sends a one-entry Hashtable through SetCustomProperties so only this key is updated.
    /// </summary>
    private void SetProperty<T>(string name, T value) {
      if (this.CustomProperties[name] != (object)value) {
        var ht = new Hashtable();
        ht.Add(name, value);
        this.SetCustomProperties(ht);
      }
    }
  }

  /// <summary>
  /// Exposes room properties read-only, using the same typed lookup and defaults as GamePlayer.
  /// </summary>
  public class GameRoom : Room {
    public GameRoom(string roomName, RoomOptions options) : base(roomName, options) {
    }

    public int Level {
      get { return this.GetProperty<int>("Level", 0); }
    }
    
    public string DisplayName {
      get { return this.GetProperty<string>("DisplayName", string.Empty); }
    }
    
    public int FangCardId {
      get { return this.GetProperty<int>("FangCardId", 0); }
    }
    
    public int HomeLevel {
      get { return this.GetProperty<int>("HomeLevel", 1); }
    }

    private T GetProperty<T>(string name, T defaultValue) {
      if (this.CustomProperties[name] != null && this.CustomProperties[name] is T) {
        return (T)this.CustomProperties[name];
      }
      
      return defaultValue;
    }

    private void SetProperty<T>(string name, T value) {
      if (this.CustomProperties[name] != (object)value) {
        var ht = new Hashtable();
        ht.Add(name, value);
        SetCustomProperties(ht);
      }
    }
  }
}
