/*
 * Stretches the sprite to exactly fill the main orthographic camera's view at start, and hides the
 * wave object.
 */
using UnityEngine;
using Unicorn;

public class BackGroundController : MonoBehaviour
{
    public GameObject waveObject;
    SpriteRenderer sr;
    private void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        ResizeSpriteToScree();
        waveObject.SetActive(false);
        
    }

    public void ResizeSpriteToScree()
    {

        Vector3 scale = transform.localScale;
        var sh = sr.bounds.size.y;
        var sw = sr.bounds.size.x;




        var cameraHeight = Camera.main.orthographicSize * 2f;

        // View width in world units. Size 5 gives height 10, and at 1920×1080 the width is
        // 10×1920/1080 ≈ 17.8. Multiplying first keeps the division in float.
        var x = cameraHeight * Screen.width / Screen.height;

        scale.y = cameraHeight / sh;
        scale.x = x / sw;
        transform.localScale = scale;


    }
}
