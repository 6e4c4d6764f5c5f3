/*
 * On screens wider than 0.6 width-to-height (1536×2048 gives 0.75), the canvas switches to a
 * height-matched 1536×2048 reference and widens the optional grid and button spacing.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIScale : MonoBehaviour {

	[SerializeField]private RectTransform[] _header;
	[SerializeField]private GridLayoutGroup _grid;
	[SerializeField]private HorizontalLayoutGroup _buttons;
	
	private void Awake(){
		float aspect = (float)Screen.width / (float)Screen.height;
		if(aspect > 0.6f){
			GetComponent<CanvasScaler>().referenceResolution = new Vector2(1536, 2048);
			GetComponent<CanvasScaler>().matchWidthOrHeight = 1f;
			if(_grid != null){
				_grid.spacing = new Vector2(200, _grid.spacing.y);
			}
			if(_buttons != null){
				_buttons.spacing = 125;
			}
		}
	}
}
