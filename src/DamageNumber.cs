using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Damage popup that shows its points and rises; DestroyAfterTime removes it.
/// </summary>
public class DamageNumber : MonoBehaviour
{
    /// <summary>
    /// Set right after Instantiate, so the text is filled in Update rather than Awake.
    /// </summary>
    public int damagePoints;
    public bool damageSet;

    [SerializeField] private Text damageText;
    [SerializeField] private float speed;

    void Update()
    {
        damageText.text = damagePoints.ToString();
        transform.position = transform.position + new Vector3(0, speed * Time.deltaTime, 0);
    }
}
