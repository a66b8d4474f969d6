/*
 * Buttons that score a goal for player one or two: they raise the score, fire OnGoalEvent with
 * index 0 or 1, and send a goal event to the storyboard FSM.
 */
using UnityEngine;

public class GameSimule : MonoBehaviour
{
  public void ButtonAct_P1Goal()
  {
    DataClass.Instance.gameData.P1Score++;
    DataClass.Instance.gameData.OnGoalEvent.doAction(0);
    GameObjectProvider.Instance.GetFSM("storyboard").SendEvent("GOAL_P1");
  }

  public void ButtonAct_P2Goal()
  {
    DataClass.Instance.gameData.P2Score++;
    DataClass.Instance.gameData.OnGoalEvent.doAction(1);
    GameObjectProvider.Instance.GetFSM("storyboard").SendEvent("GOAL_P2");
  }
}
