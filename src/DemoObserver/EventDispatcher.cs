using System;
using System.Collections.Generic;
using UnityEngine;

namespace DemoObserver
{
    /// <summary>
    /// Every event the game's objects post or listen to.
    /// </summary>
    public enum EventID
    {
        OnUpdateHealth,
        OnCampaignModeWin,
        OnCampaignModeLose,
        OnPlayCampaignGame,
        OnSurvivalWin,
        OnSurvivalLose,
        OnPlaySurvivalMode,
        OnBossModeWin,
        OnBossModeLose,
        OnEndGame,
        OnChangeItemShop,
        OnBuyItem,
        OnBuySkin,
        OnWeaponSkinChange,
    }

    /// <summary>
    /// Hands each posted event to the listeners registered for its id. Made on first use; a new one
    /// replaces the old, so a new scene starts with no listeners.
    /// </summary>
    public class EventDispatcher : MonoBehaviour
    {
        private static EventDispatcher instance;
        private readonly Dictionary<EventID, Action<object>> listeners = new Dictionary<EventID, Action<object>>();

        public static EventDispatcher Instance
        {
            get
            {
                if (instance == null)
                {
                    new GameObject("EventDispatcher").AddComponent<EventDispatcher>();
                }
                return instance;
            }
        }

        private void Awake()
        {
            instance = this;
        }

        public void RegisterListener(EventID id, Action<object> action)
        {
            listeners.TryGetValue(id, out var current);
            listeners[id] = current + action;
        }

        public void PostEvent(EventID id, object param)
        {
            if (listeners.TryGetValue(id, out var action))
            {
                action(param);
            }
        }
    }

    /// <summary>
    /// Lets any behaviour register and post through the current dispatcher.
    /// </summary>
    public static class EventDispatcherExtension
    {
        public static void RegisterListener(this MonoBehaviour listener, EventID id, Action<object> action)
        {
            EventDispatcher.Instance.RegisterListener(id, action);
        }

        public static void PostEvent(this MonoBehaviour sender, EventID id, object param = null)
        {
            EventDispatcher.Instance.PostEvent(id, param);
        }
    }
}
