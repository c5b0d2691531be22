/*
 * Lays sprites end to end along local X and scrolls them as a looping strip. Setting position
 * rebuilds the layout from the list, shifts every sprite by the position modulo the total width,
 * and wraps sprites that leave the strip to the other end.
 */
using UnityEngine;
using System.Collections.Generic;

// Tell Unity to also process when in edit mode. You can remove this if you don't want that.
[ExecuteInEditMode]
public class SpriteCycle : MonoBehaviour	{
	    
	    public List<SpriteRenderer> spriteRenderers = new List<SpriteRenderer> ();

	    [Range(0f, 1f)]
	    public float offset;
	
	    private float mPosition;
	    public float position {
	        get { return mPosition; }
	        set {
	            float lScaleX = transform.localScale.x;
	            mPosition = value;
	            // A positive X scale turns a world distance into local units; for example, value 6
	            // with scale 2 scrolls by 3.
	            if (lScaleX > 0) {
	                mPosition /= lScaleX;
	            }
	                
	            Vector3 lCyclePosition = Vector3.zero;
	            totalWidth = 0;
	            for (int i = 0; i < spriteRenderers.Count; i++) {
	                SpriteRenderer lSpriteRenderer = spriteRenderers [i];
	                if (lSpriteRenderer && lSpriteRenderer.sprite) {
	                    lSpriteRenderer.transform.localPosition = lCyclePosition;
	                    lCyclePosition.x += lSpriteRenderer.sprite.bounds.size.x;
	                    
	                    totalWidth += lSpriteRenderer.sprite.bounds.size.x;
	                }
	            }
	                
	            // With widths 4 and 4 the total is 8, so position 13 shifts by 5, putting the
	            // sprites at 5 and 9, and 9 then wraps to 1.
	            float lPositionInRange = mPosition % totalWidth;
	            for (int i = 0; i < spriteRenderers.Count; i++) {
	                SpriteRenderer lSpriteRenderer = spriteRenderers [i];
	                if (lSpriteRenderer && lSpriteRenderer.sprite) {
	                    Vector3 lPosition = lSpriteRenderer.transform.localPosition + (Vector3.right * lPositionInRange);
	                    
	                    // The C# remainder keeps the sign, so negative positions give negative
	                    // shifts, and a sprite lying fully left of 0 moves forward by totalWidth.
	                    if (lPosition.x <= -lSpriteRenderer.sprite.bounds.size.x) {
	                        lPosition.x += totalWidth;
	                    } else if (lPosition.x > totalWidth) {
	                        lPosition.x -= totalWidth;
	                    }
	                        
	                    lPosition.x -= offset * totalWidth;
	                    
	                    lSpriteRenderer.transform.localPosition = lPosition;
	                }
	            }
	        }
	    }
	    
	    private float totalWidth = 1;

	    void Awake()
	    {
	        position = 0;
	    }
	
	    void OnValidate()
	    {
	        position = 0;
	    }
	}
