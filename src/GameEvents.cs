/*
 * Static calls forward subscriptions and events to the dispatcher held by one GameEvents instance
 * obtained through Singletons.
 */
using System;
using UnityEngine;

public class GameEvents : MonoBehaviour
{
  EventDispatcher dispatcher = new EventDispatcher();

  public static void Subscribe<T>(Action<T> handler)
  {
    GameEvents instance = Singletons.GetInstance<GameEvents>(true);
    // When no instance is returned, the subscription is silently dropped.
    if (instance != null)
    {
      instance.dispatcher.Subscribe(handler);
    }
  }

  public static void Unsubscribe<T>(Action<T> handler)
  {
    // Passes false, unlike Subscribe and Invoke; when no instance comes back, unsubscribing does
    // nothing.
    GameEvents instance = Singletons.GetInstance<GameEvents>(false);
    if (instance != null)
    {
      instance.dispatcher.Unsubscribe(handler);
    }
  }

  public static void Invoke<T>(T eventObject)
  {
    GameEvents instance = Singletons.GetInstance<GameEvents>(true);
    if (instance != null)
    {
      instance.dispatcher.Invoke(eventObject);
    }
  }
}
