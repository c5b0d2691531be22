/*
 * Editor context-menu action that sets a sorting order from the negated z position, on the first
 * of SortingGroup, SpriteRenderer or SpriteShapeRenderer found on this object.
 */
using UnityEngine;


public class DevAdds_SetZ_Envir : MonoBehaviour
{
    [ContextMenu("Set Zet")]
    public void Set_Z()
    {
        UnityEngine.Rendering.SortingGroup spRenGroup = GetComponent<UnityEngine.Rendering.SortingGroup>();
        if (spRenGroup != null)
        {
            // The int cast truncates toward zero: z 3.7 gives -3, and z -12.9 gives 12.
            spRenGroup.sortingOrder = (int)(-transform.position.z);
        }
        else
        {
            SpriteRenderer spr = GetComponent<SpriteRenderer>();
            if (spr != null)
            {
                spr.sortingOrder = (int)(-transform.position.z);
            }
            else
            {
                UnityEngine.U2D.SpriteShapeRenderer ssr = GetComponent<UnityEngine.U2D.SpriteShapeRenderer>();
                if (ssr != null)
                {
                    ssr.sortingOrder = (int)(-transform.position.z);
                }
            }
        }
    }
}
