/*
 * Rebuilds the attached UILabel's text every frame from the player's position and turn/agility
 * counters, adding each line through a Configure.Condition callback keyed by a debug setting name,
 * then sets the label's depth to 30.
 */
using System.Text;
using UnityEngine;

public class PlayerDebugPrefab : MonoBehaviour
{
    private void Update()
    {
        var playerObject = RogueLib.PlayerManager.Instance.playerClass;
        StringBuilder text = new StringBuilder();
        Configure.Condition("Game.DebugPlayer.Position", () =>
        {
            text.AppendLine().AppendFormat("Position:{0}", playerObject.position.ToString());
        });
        Configure.Condition("Game.DebugPlayer.StepCount", () =>
        {
            text.AppendLine().AppendFormat("Step:{0}/{1}", playerObject.turnCounter, playerObject.agilityCounter);
        });
        GetComponent<UILabel>().text = text.ToString();
        GetComponent<UILabel>().depth = 30;
    }
}
