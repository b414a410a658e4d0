/*
 * Every frame, in the editor as well, sets the material's named float to the curve's value at time
 * times Speed, scaled by Mul.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class _2DC_ShaderLerpDemo : MonoBehaviour {

    public Material mat;
    public string variable;
    public AnimationCurve anm;
    public float Mul = 1;

    public float Speed = 1;

    void Start () {

    }
	
    void Update () {

        if (mat != null)
        {
            mat.SetFloat(variable, anm.Evaluate(Time.time*Speed) * Mul) ;
        }

    }
}
