/*
 * Damage visuals for a car renderer: a clamped damage level drives a material float and mesh
 * swaps, a short white flash marks a hit, and chained Invoke calls blink the renderer.
 */
using UnityEngine;
using DG.Tweening;

public class ChangeColor : MonoBehaviour {

    public Mesh[] carHitMesh;
    

    Material myMaterial;
    int flashTimes = 0;


    void Start()
    {
        myMaterial = this.GetComponent<Renderer>().material;

    }

    /// <summary>
    /// 设置伤害效果
    /// </summary>
    public void SetHurt(float v)
    {
        if (carHitMesh.Length==0)
        {
            return;
        }

        if (v > 1)
        {
            v = 1;
        }

        if (v < 0)
        {
            v = 0;
        }

        this.GetComponent<Renderer>().material.SetFloat("_a", v);


        // Checks run in rising order so the last one passed wins: v = 0.6 sets mesh 0 then mesh 1,
        // while v at or below 0.2 keeps the current mesh.
        if (v > 0.2)
        {
            this.GetComponent<MeshFilter>().mesh=carHitMesh[0];
        }

        if (v > 0.5)
        {
            this.GetComponent<MeshFilter>().mesh=carHitMesh[1];
        }

        if (v > 0.8)
        {
            this.GetComponent<MeshFilter>().mesh=carHitMesh[2];
        }
    }

    public void ReSetEffect()
    {
        Invoke("ChangeToHit", 0.1f);
        // Each ChangeToShow decrements this and schedules another hide while it stays positive,
        // giving eight 0.2 s blinks.
        flashTimes = 8;
    }

    void ChangeToShow()
    {
        GetComponent<Renderer>().enabled = true;
        flashTimes--;

        if (flashTimes>0)
        {
            Invoke("ChangeToHit", 0.1f);
        }


    }

    void ChangeToHit()
    {
        Invoke("ChangeToShow", 0.1f);
        GetComponent<Renderer>().enabled = false;
    }

    public void HitEffect()
    {
        GetComponent<Renderer>().material.SetFloat("_white", 1);
        Invoke("ChangeToNomarl", 0.1f);
    }

    void ChangeToNomarl()
    {
        GetComponent<Renderer>().material.SetFloat("_white", 0);
    }



}
