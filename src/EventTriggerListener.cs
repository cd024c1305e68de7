using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Sends the pointer events of a UI object to the handlers set with SetEventHandle, with the
/// object, the PointerEventData and the params given at registration.
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
    private Dictionary<EnumTouchEventType, OnTouchEventHandle> handles = new Dictionary<EnumTouchEventType, OnTouchEventHandle>();
    private Dictionary<EnumTouchEventType, object[]> handleParams = new Dictionary<EnumTouchEventType, object[]>();

    /// <summary>
    /// The object's listener, added when it has none.
    /// </summary>
    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    /// <summary>
    /// Setting a type again replaces its handler and params, so registering in OnEnable does not
    /// fire a click twice.
    /// </summary>
    public void SetEventHandle(EnumTouchEventType type, OnTouchEventHandle handle, params object[] param)
    {
        handles[type] = handle;
        handleParams[type] = param;
    }

    private void TouchEvent(EnumTouchEventType type, PointerEventData eventData)
    {
        OnTouchEventHandle handle;
        if (handles.TryGetValue(type, out handle) && handle != null)
        {
            handle(gameObject, eventData, handleParams[type]);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        TouchEvent(EnumTouchEventType.OnClick, eventData);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        TouchEvent(EnumTouchEventType.OnDown, eventData);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        TouchEvent(EnumTouchEventType.OnUp, eventData);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        TouchEvent(EnumTouchEventType.OnEnter, eventData);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        TouchEvent(EnumTouchEventType.OnExit, eventData);
    }
}
