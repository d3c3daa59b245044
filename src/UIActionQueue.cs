using System;
using System.Collections.Generic;

/// <summary>
/// queue of UI actions, executed one at a time
/// </summary>
public class UIActionQueue
{
  private Queue<Action> actionQueue = new Queue<Action>();

  private Action lastAction;

  public void EnqueueAction(Action action)
  {
    actionQueue.Enqueue(action);
  }

  /// <summary>
  /// action executed once the queue is empty
  /// </summary>
  /// <param name="action"></param>
  public void LastAction(Action action)
  {
    lastAction = action;
  }

  /// <summary>
  /// execute the next action
  /// </summary>
  public void Next()
  {
    if(actionQueue.Count > 0)
    {
      // Only one action runs per call; the caller must call Next again to advance.
      actionQueue.Dequeue()();
    }
    else
    {
      // Cleared before invoking, so the last action runs once, and it may set a new last action
      // without it being lost.
      Action action = lastAction;
      lastAction = null;
      action?.Invoke();
    }
  }


  /// <summary>
  /// clear the queue
  /// </summary>
  public void Clear()
  {
    // The last action is kept; a Next on the empty queue still runs it.
    actionQueue.Clear();
  }
}
