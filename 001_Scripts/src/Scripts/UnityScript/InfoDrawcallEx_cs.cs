/*
 * Counts GameObjects whose Renderer is currently visible to some camera each frame and writes that
 * count to the attached GUIText, which Start tints blue.
 */
using System;
using UnityEngine;
[Serializable]
public class InfoDrawcallEx : MonoBehaviour
{
    public int drawcalls = 0;
    public GameObject[] allObjects;

    public virtual void Awake()
    {
    }

    public virtual void Start()
    {
        this.GetComponent<GUIText>().material.color = Color.blue;
    }

    public virtual void LateUpdate()
    {
        // The scene is rescanned every frame, so objects created or destroyed since the last frame
        // are counted.
        this.allObjects = ((GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject)));
        int num = 0;
        Renderer renderer = null;
        string text = null;
        int length = this.allObjects.Length;
        while (num < length)
        {
            renderer = (Renderer)this.allObjects[num].GetComponent(typeof(Renderer));
            if ((renderer != ((Renderer)null)) && renderer.isVisible)
            {
                this.drawcalls++;
            }
            num++;
        }
        // F2 gives the integer two decimals, so 3 visible renderers display "3.00:DrawCall".
        text = string.Format("{0:F2}:DrawCall", this.drawcalls);
        this.GetComponent<GUIText>().text = text;
        // Resetting here keeps counts from accumulating across frames.
        this.drawcalls = 0;
    }

    public virtual void Main()
    {
    }

    public InfoDrawcallEx()
    {
    }
}
