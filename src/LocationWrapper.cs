/*
 * Static wrapper over Unity's location service. Start and Stop pass straight through, and the
 * Latitude, Longitude, IsEnableByUser and Status getters read Input.location unless IsDebug is
 * set. In debug mode the getters return the values last assigned through the setters and report
 * the service as enabled and running, so location code can run without GPS.
 */
using UnityEngine;


// GPSの現在地取得
//
public class LocationWrapper
{
    public static bool IsDebug = false; // デバッグ時はtrueにして位置情報を任意の値に書き換えて使用すると便利

    /// <summary>
    /// Stored by the setters in every mode but read only while IsDebug is true.
    /// </summary>
    static float _latitude;
    static float _longitude;

    public static float Latitude
    {
        set
        {
            _latitude = value;
        }

        get
        {
            if (IsDebug)
            {
                return _latitude;
            }
            else
            {
                // lastData is the latest reading Unity holds from the started location service.
                return Input.location.lastData.latitude;
            }
        }
    }

    public static float Longitude
    {
        set
        {
            _longitude = value;
        }

        get
        {
            if (IsDebug)
            {
                return _longitude;
            }
            else
            {
                return Input.location.lastData.longitude;
            }
        }
    }

    //-----------------------------------------------------
    // ロケーションサービススタート
    //-----------------------------------------------------
    public static void Start()
    {
        Input.location.Start();
    }

    //-----------------------------------------------------
    // ロケーションサービスストップ
    //-----------------------------------------------------
    public static void Stop()
    {
        Input.location.Stop();
    }

    //-----------------------------------------------------
    // ロケーションサービスが端末でオンになっているかどうか
    // Android端末で開始する前に確認
    //-----------------------------------------------------
    public static bool IsEnableByUser
    {
        get
        {
            if (IsDebug)
            {
                return true;
            }
            return Input.location.isEnabledByUser;
        }
    }

    //-----------------------------------------------------
    // 状態
    //-----------------------------------------------------
    public static LocationServiceStatus Status
    {
        get
        {
            if (IsDebug)
            {
                return LocationServiceStatus.Running;
            }
            return Input.location.status;
        }
    }
}
