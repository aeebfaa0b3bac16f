/*
 * Turns this object into a one-shot event: once its coroutine runs, it shows the uncensored
 * sprite, plays any attached sound, waits a second, then gives cbFreedomValue to each unfreed
 * person within cbFreedomRange. Start must cache the renderer before the coroutine runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CensorBreaker : MonoBehaviour
{
    public LayerMask peopleLayers;
    public float cbFreedomRange =6.5f;
    public float cbFreedomValue = 20;
    public bool isUsed;

    private SpriteRenderer rend;
    public Sprite uncensored;

    // Start is called before the first frame update
    void Start()
    {
        rend = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        
    }

    /// <summary>
    /// Run through StartCoroutine; after the first run isUsed makes later runs do nothing.
    /// </summary>
    public IEnumerator CensorBreak()
    {
        
        if(isUsed == false)
        {
            isUsed = true;
            rend.sprite = uncensored;

            if (GetComponent<AudioSource>() != null)
            {
                GetComponent<AudioSource>().Play();
            }
            
            // People who enter the range during this second are still counted.
            yield return new WaitForSeconds(1);
            // Every collider found on peopleLayers needs a CensoredPeople component.
            foreach (Collider2D people in Physics2D.OverlapCircleAll(transform.position, cbFreedomRange, peopleLayers))
            {
                if (people.GetComponent<CensoredPeople>().isFreed == false)
                {
                    people.GetComponent<CensoredPeople>().ReceiveFreedom(cbFreedomValue);
                    Debug.Log(people.name + " caught on " + this.name + "!");

                }
            }
        }
    }

    private void OnDrawGizmosSelected()
    {
        // Draws the freeing radius in the editor.
        Gizmos.DrawWireSphere(transform.position, cbFreedomRange);    
    }
}
