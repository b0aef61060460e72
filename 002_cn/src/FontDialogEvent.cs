/*
 * An empty BaseEvent subclass that adds no fields or behaviour of its own.
 */
using UnityEngine;

public class FontDialogEvent : BaseEvent {

}
