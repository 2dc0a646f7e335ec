/*
 * Adds a sprite deformer at runtime with rectangle corner points and one extra center point. Every
 * frame it then moves that point in a circle and cycles its colour, setting the dirty flags so the
 * deformer rebuilds.
 */
using UnityEngine;
using Medvedya.SpriteDeformerTools;

public class EXAMPLE_createSpriteDeformer : MonoBehaviour
{
    public Sprite sprite;
    public Material material;

    SpriteDeformerStatic mySprite;
    SpritePoint centerPoint;

    void Start()
    {

        mySprite = gameObject.AddComponent<SpriteDeformerStatic>();
        mySprite.sprite = sprite;
        mySprite.material = material;
        mySprite.SetRectanglePoints();

        centerPoint = new SpritePoint(.5f, .5f);
        mySprite.AddPoint(centerPoint, false);



        // Grows the bounds until they hold the local position of every point, then builds the mesh
        // once.
        Bounds bounds = mySprite.bounds;
        foreach (var p in mySprite.points)
        {
            bounds.Encapsulate(mySprite.SpritePositionToLocal(p.spritePosition));
        }
        mySprite.bounds = bounds;
        mySprite.UpdateMeshImmediate();
    }



    void Update()
    {
        // A circle of radius 0.3 around the point's rest position, taking 2π seconds per turn.
        centerPoint.offset2d = new Vector2(Mathf.Cos(Time.time) * 0.3f, Mathf.Sin(Time.time) * 0.3f);
        mySprite.dirty_offset = true;

        // Goes 0 to 1 and back over two seconds, fading blue to red and back again.
        float colorBlend = Mathf.PingPong(Time.time, 1.0f);
        centerPoint.color = Color.Lerp(Color.blue, Color.red, colorBlend);
        mySprite.dirty_color = true;
    }
}
