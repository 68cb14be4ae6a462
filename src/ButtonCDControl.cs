/*
 * Shrinks the sprite's fill by 0.002 each frame and resets it to full at zero.
 */
using UnityEngine;

public class ButtonCDControl:MonoBehaviour
{
	public UISprite _transformBtn;
	private void Update(){
		_transformBtn.fillAmount -= 0.002f;
		if(_transformBtn.fillAmount == 0){
			_transformBtn.fillAmount = 1;
		}
	}
}
