/*
 * Drives the look of a plant's sprites through one material cloned per instance. Awake hands the
 * clone to the listed renderers, so flash tweens on its _Intensity property and the color calls
 * reach all of them at once. Each flash stops the running tween, then chains a resume tween on
 * completion.
 */
using System.Linq;
using PrimeTween;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Serialization;

public class PlantMaterial : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer[] sr;
    [SerializeField]
    private Material mt;

    [Header("颜色")]
    [SerializeField]
    private Color curColor = Color.white;

    [SerializeField]
    private TweenSettings<float> intensityTS;

    [SerializeField]
    private TweenSettings<float> intensityResumeTS;

    [SerializeField] private SortingGroup sortingGroup;

    private Tween flashTween;
    private Material sharedMT;
    

    [ContextMenu("Set")]
    void Set()
    {
        sr=GetComponentsInChildren<SpriteRenderer>();
        // Renderers on objects named Circle are left out and keep their own material.
        sr = sr.Where(sr=> sr.gameObject.name != "Circle").ToArray();
        sortingGroup=GetComponent<SortingGroup>();
    }
    void Awake()
    {
        // Cloning keeps changes here off the asset mt and off other plants that use it.
        sharedMT=new Material(mt);
        foreach (var s in sr)
        {
            s.sharedMaterial = sharedMT;
        }
    }
    void OnDestroy()
    {
        // The private copy goes with its object.
        Destroy(sharedMT);
    }
    [ContextMenu("StartTest")]
    public void StartFlash()
    {
       
        // Stopping first keeps two tweens from writing the same property at once.
        flashTween.Stop();
        flashTween=Tween.MaterialProperty(sharedMT,Shader.PropertyToID("_Intensity"),intensityTS).OnComplete(EndFlash);
    }
    
    public void StartFlash2()
    {
        flashTween.Stop();
        
        var settings = intensityTS;
        settings.startValue = 2f;
        settings.endValue = 0f;
        // This near-zero duration makes the drop from 2 to 0 practically instant before EndFlash2
        // eases back over 0.3 seconds.
        settings.settings.duration = 5e-7f;
        settings.settings.ease = Ease.OutCirc;
        
        flashTween=Tween.MaterialProperty(sharedMT,Shader.PropertyToID("_Intensity"),settings).OnComplete(EndFlash2);
    }

    void EndFlash()
    {
        flashTween=Tween.MaterialProperty(sharedMT,Shader.PropertyToID("_Intensity"),intensityResumeTS);
    }
    
    void EndFlash2()
    {    
        var settings = intensityResumeTS;
        settings.settings.duration = 0.3f;
        flashTween=Tween.MaterialProperty(sharedMT,Shader.PropertyToID("_Intensity"),settings);
    }
        
    public void SetAlpha(float value)
    {
        // Alpha goes onto a copy, so curColor keeps its own alpha and a later SetColor replaces
        // this one.
        var c=curColor;
        c.a = value;
        sharedMT.SetColor(Shader.PropertyToID("_Color"),c);
    }

    public void SetColor(Color color)
    {
        curColor = color;
        sharedMT.SetColor(Shader.PropertyToID("_Color"),curColor);
    }

    public void SetSortingOrder(int target)
    {
        sortingGroup.sortingOrder = target;
    }
}
