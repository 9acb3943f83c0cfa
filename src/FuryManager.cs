/*
 * Tracks a fury pool that starts full. Spending and gaining change it without bounds, and
 * UpdateMaxFury sets a new cap and refills to it.
 */
using UnityEngine;

public class FuryManager : MonoBehaviour
{
    public int maxFury;
    public int currentFury;

    private bool furySpent;

    // Use this for initialization
    void Start()
    {
        currentFury = maxFury;
    }

    // Update is called once per frame
    void Update()
    {
        // furySpent mirrors whether fury is at or below zero, recomputed each frame.
        if (currentFury <= 0)
        {
            furySpent = true;
        }

        if (furySpent && currentFury > 0)
        {
            furySpent = false;
        }
    }

    public void SpendFury(int fury)
    {
        currentFury -= fury;
    }

    public void GainFury(int fury)
    {
        currentFury += fury;
    }

    public void UpdateMaxFury(int newMaxFury)
    {
        maxFury = newMaxFury;
        currentFury = maxFury;
    }

}
