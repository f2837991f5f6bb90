/*
 * Every frame, copies five position and speed floats from the main material into the second one,
 * each multiplied by smooth; for example, a smooth of 0.5 turns a main _HorizontalPosition of 0.4
 * into 0.2.
 */
using UnityEngine;

public class TakeDataFromMainMaterial : MonoBehaviour
{
    public Material main;
    public Material second;
    [Range(0.1f, 2.0f)]
    public float smooth=1;
    void Update()
    {
        second.SetFloat("_HorizontalPosition", main.GetFloat("_HorizontalPosition")*smooth);
        second.SetFloat("_VerticalPosition", main.GetFloat("_VerticalPosition") * smooth);
        second.SetFloat("_HorizontalSpeed", main.GetFloat("_HorizontalSpeed") * smooth);
        second.SetFloat("_VerticalSpeed", main.GetFloat("_VerticalSpeed") * smooth);
        second.SetFloat("_VerticalTotalPosition", main.GetFloat("_VerticalTotalPosition") * smooth);
    }
}
