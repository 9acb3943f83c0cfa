using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Random = UnityEngine.Random;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using System;

/// <summary>
/// Shared helpers: right-click looting, damage popups, CanvasGroup fades and UI scaling against a
/// 3840×2160 reference.
/// </summary>
public class GameTools : MonoBehaviour
{
    [SerializeField]
    public GameObject damageNumber;

    private static GameTools instance;

    // The latest fade started on each canvas group; an older Show or Hide of that group stops.
    private Dictionary<CanvasGroup, int> fades = new Dictionary<CanvasGroup, int>();

    public static GameTools MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<GameTools>();
            }

            return instance;
        }
    }

    private void Update()
    {
        // Como el menú es el encargado de lootear es necesario hacerlo desde aqui
        LootTarget();
    }

    private void LootTarget()
    {
        // Ignored over UI. The zero-length ray at the cursor's world point hits only a collider
        // directly under it.
        if (Input.GetMouseButtonDown(1) && !EventSystem.current.IsPointerOverGameObject())
        {
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

            if (hit.collider != null && hit.collider.tag == "Enemy")
            {
                hit.collider.GetComponent<EnemyController>().Loot();
            }
        }
    }

    public void InstantiateDamageNumber(Transform target, int damageDealt)
    {
        GameObject clone = Instantiate(damageNumber, target.position,
                    Quaternion.Euler(Vector3.zero));
        clone.GetComponent<DamageNumber>().damagePoints = damageDealt;
        // Set after the points so the popup reads a filled value.
        clone.GetComponent<DamageNumber>().damageSet = true;
    }


    /// <summary>
    /// Fades alpha from its current value to 0 over fadeTime, then stops blocking raycasts. onStart
    /// runs even when the guard skips the fade. The bool parameters are copies, so assigning them
    /// here leaves the caller's flags unchanged.
    /// </summary>
    public IEnumerator Hide(bool fadingOut, bool fadingIn, CanvasGroup canvasGroup, float fadeTime, UnityAction onStart, UnityAction onComplete)
    {
        // Si no empezó, se efectua
        if (onStart != null)
            onStart();

        // Se activa si no está fadeando
        if(!fadingOut)
        {
            // Se almacena que fadea
            fadingOut = true;
            fadingIn = false;
            fades.TryGetValue(canvasGroup, out int fade);
            fades[canvasGroup] = ++fade;

            // Establecemos desde cuál punto empezar a fadear
            float startAlpha = canvasGroup.alpha;
            float progress = 0; // Por dónde está desaparecido el objeto
            // The rate is progress per second; fadeTime 0.5 gives 2, so progress reaches 1 after
            // about 0.5 s. A fadeTime of 0 makes the rate infinite, so the loop runs one frame.
            float rate = 1.0f / fadeTime;

            while (progress < 1)
            {
                // Equivalente a un Mathf.Clamp a la división
                canvasGroup.alpha = Mathf.Lerp(startAlpha, 0, progress);
                progress += rate * Time.deltaTime;

                yield return null;

                if (fades[canvasGroup] != fade)
                    yield break;
            }

            // Se establece como terminado
            canvasGroup.alpha = 0;
            // El botón ya no podrá ser clickeable
            canvasGroup.blocksRaycasts = false;


            fadingOut = false;

            if (onComplete != null)
                onComplete();
        }
    }

    /// <summary>
    /// Mirror of Hide: fades to 1, then blocks raycasts again.
    /// </summary>
    public IEnumerator Show(bool fadingOut, bool fadingIn, CanvasGroup canvasGroup, float fadeTime, UnityAction onStart, UnityAction onComplete)
    {
        // Si no empezó, se efectua
        if (onStart != null)
            onStart();

        // Se activa si no está fadeando
        if(!fadingIn)
        {  
            // Se marca que fadea
            fadingOut = false;
            fadingIn = true;
            fades.TryGetValue(canvasGroup, out int fade);
            fades[canvasGroup] = ++fade;

            // Establecemos desde cuál puntop empezar a fadear
            float startAlpha = canvasGroup.alpha;
            float progress = 0; // Por dónde está apareciendo el objeto
            float rate = 1.0f / fadeTime;

            while (progress < 1)
            {
                // Equivalente a un Mathf.Clamp a la división
                canvasGroup.alpha = Mathf.Lerp(startAlpha, 1, progress);
                progress += rate * Time.deltaTime;

                yield return null;

                if (fades[canvasGroup] != fade)
                    yield break;
            }

            // Se establece como terminado
            canvasGroup.alpha = 1;
            // El botón vuelve a ser clickeable
            canvasGroup.blocksRaycasts = true;
            fadingIn = false;

            if (onComplete != null)
                onComplete();
        }
    }

    /// <summary>
    /// Any nonzero alpha fades out and only exactly 0 fades in, so a partial alpha such as 0.3
    /// counts as shown.
    /// </summary>
    public void Fade (bool fadingOut, bool fadingIn, CanvasGroup canvasGroup, float fadeTime, UnityAction onStart, UnityAction onComplete)
    {
        if (canvasGroup.alpha != 0)
        {
            StartCoroutine(Hide(fadingOut, fadingIn, canvasGroup, fadeTime, onStart, onComplete));
        }
        else
        {
            StartCoroutine(Show(fadingOut, fadingIn, canvasGroup, fadeTime, onStart, onComplete));
        }
    }

    /// <summary>
    /// The reference size divided by the screen size; 1920×1080 gives (2, 2).
    /// </summary>
    public Vector2 ScaleFactor()
    {
        Vector2 ret;
        Vector2 res;

        res.x = Screen.width;
        res.y = Screen.height;

        ret.x = 3840 / res.x;
        ret.y = 2160 / res.y;
        
        return ret;
    }

    public GameObject InstantiateObject(GameObject obj, Transform parent)
    {
        GameObject clone = Instantiate(obj, parent);
        // Needs a RectTransform. At 1920×1080, a 100×50 element becomes 200×100.
        clone.GetComponent<RectTransform>().sizeDelta *= ScaleFactor();

        return clone;
    }
}
