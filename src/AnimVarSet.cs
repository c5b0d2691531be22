/*
 * In Awake, writes inspector-chosen values into Animator parameters, skipping any parameter whose
 * name field is empty.
 */
using UnityEngine;

public class AnimVarSet : MonoBehaviour
{
    public Animator anim;
    public string param_1;
    public string param_2;
    public string param_3;
    public string par_4_float;
    public string par_5_float;
    /// <summary>
    /// The name of a float parameter that gets a random value between var6min and var6max.
    /// </summary>
    public string param_6_floatRandom;
    [Header("int")]
    public int var1;
    [Header("int")]
    public int var2;
    [Header("int")]
    public int var3;
    [Header("float")]
    public float var4;
    [Header("float")]
    public float var5;
    [Header("float")]
    public float var6min;
    [Header("float")]
    public float var6max;
    public void Awake()
    {
        if (param_1.Length > 0)
        {
            anim.SetInteger(param_1, var1);
        }
        if (param_2.Length > 0)
        {
            anim.SetInteger(param_2, var2);
        }
        if (param_3.Length > 0)
        {
            anim.SetInteger(param_3, var3);
        }
        if (par_4_float.Length > 0)
        {
            anim.SetFloat(par_4_float, var4);
        }
        if (par_5_float.Length > 0)
        {
            anim.SetFloat(par_5_float, var5);
        }
        // This check needs a name of at least two characters, so a one-letter parameter name is
        // skipped.
        if (param_6_floatRandom.Length > 1)
        {
            // Unity's float Random.Range can return either end of the range, so both var6min and
            // var6max are possible.
            anim.SetFloat(param_6_floatRandom, Random.Range(var6min, var6max));
        }
    }
}
