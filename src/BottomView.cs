/*
 * Stretches the attached sprite once at start by setting its x scale to the camera's visible world
 * width divided by the sprite's world width, and keeps the other axes.
 */
using UnityEngine;



public class BottomView : MonoBehaviour

{

  private SpriteRenderer sr;

  private float width;

  private float worldHeight;

  private float worldWidth;



  // Start is called before the first frame update

  void Start()

  {

    ResizeSpriteToScree();

  }



  private void ResizeSpriteToScree()

  {

    sr = GetComponent<SpriteRenderer>();

    var  scale = transform.localScale;

    width = sr.bounds.size.x;

    worldHeight = Camera.main.orthographicSize * 2;

    // With orthographicSize 5 on a 1920 by 1080 screen, the height is 10 units and the width is
    // about 17.78.
    worldWidth = worldHeight * Screen.width / Screen.height;

    scale.x = worldWidth / width;

    transform.localScale = scale;

  }

}
