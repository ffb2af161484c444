/*
 * Marks itself as clicked on the first left-button press while hovered; the flag is never reset.
 */
using UnityEngine;

public class TestTarget : MonoBehaviour
{
    public int frameCounter;
    public bool flag;

    private void Update()
    {
        if (flag==true)
        {
         
        }
    }

    private void OnMouseOver()
    {
        if (Input.GetMouseButton(0)&&!flag)
        {
            Debug.Log("eccomi");
            flag = true;
        }
    }

}
