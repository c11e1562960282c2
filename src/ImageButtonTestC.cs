/*
 * Swaps the target sprite's name between normal, hover and pressed images on hover and press
 * events.
 */
using UnityEngine;

public class ImageButtonTestC : MonoBehaviour
{

 public UISprite target;
 public string normalSprite;
 public string hoverSprite;
 public string pressedSprite;

 void Start ()
 {
  if (target == null) target = GetComponentInChildren<UISprite>();
 }

 void OnHover (bool isOver)
 {
  if (target != null) target.spriteName = isOver ? hoverSprite : normalSprite;
 }

 void OnPress (bool pressed)
 {
  // On release this goes back to the normal sprite, not the hover one, even if the pointer is
  // still over the object.
  if (target != null) target.spriteName = pressed ? pressedSprite : normalSprite;
 }
}
