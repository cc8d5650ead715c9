/*
 * Sends a candy to each active customer when the candy button is pressed and its cooldown has run
 * out. ShokolatButton checks and resets GameManager.shokolatTimer and plays a sound. For each of
 * the three customers that is active, it starts a DeliverCandy coroutine and calls ReceivingCandy.
 * Each delivery spawns a DummyMove sprite that flies from the CandyFill bar to that customer's
 * candy spot, pauses, and flies on to the customer. It then leaves a particle effect, extends the
 * customer's wait time and resets the timer again. TutDeliverCandy takes the same route through
 * DummyMove's Tut methods, and FillBar drains the bar's fill.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CandyButton : MonoBehaviour
{
    /// <summary>
    /// Per-customer stopping points: the candy lands here first, then makes a second leg to the
    /// customer itself.
    /// </summary>
    public Transform Costomer1CandySpot;
    public Transform Costomer2CandySpot;
    public Transform Costomer3CandySpot;
    
    public Transform CandyParticleParrent;
    public GameObject CandyParticlePrefab;

    /// <summary>
    /// Its RectTransform position is the start point of every candy, and its fillAmount is what
    /// FillBar drains.
    /// </summary>
    public Image CandyFill;

    private static CandyButton _instance;
    /// <summary>
    /// Found on first access and cached. The ?? tests the C# reference, not Unity's
    /// destroyed-object state, so OnDestroy clears the field to keep a destroyed button from being
    /// returned.
    /// </summary>
    public static CandyButton Instance
    {
        get
        {
            return _instance ?? (_instance = FindObjectOfType<CandyButton>());
        }
    }

    /// <summary>
    /// Does nothing until shokolatTimer is at least ShokolatCooldown. After that it handles the
    /// three customers independently, so one press can send zero, one, two or three candies.
    /// </summary>
    public void ShokolatButton()
    {
        if (GameManager.Instance.shokolatTimer < GameDesignData.Instance.ShokolatDesignData.ShokolatCooldown)
            return;
        
        // Reset before any delivery starts, so a second press within the cooldown is refused.
        GameManager.Instance.shokolatTimer = 0;
        
        AudioManager.Instance.PlaySound(GameDesignData.Instance.AbnabatSoundEffect);
        
        if (GameManager.Instance.Costumer1.IsActive)
        {
            // StartCoroutine runs DeliverCandy up to its first yield immediately, so the candy
            // sprite already exists when ReceivingCandy is called.
            StartCoroutine(DeliverCandy(1));
            GameManager.Instance.Costumer1.ReceivingCandy();
        }

        if (GameManager.Instance.Costumer2.IsActive)
        {
            StartCoroutine(DeliverCandy(2));
            GameManager.Instance.Costumer2.ReceivingCandy();
        } 
        if (GameManager.Instance.Costumer3.IsActive)
        {
            StartCoroutine(DeliverCandy(3));
            GameManager.Instance.Costumer3.ReceivingCandy();
        }
    }

    /// <summary>
    /// Expects costomerNumber to be 1, 2 or 3, which selects the matching spot, sprite and
    /// customer. The candy is created with destroyAfter false so it survives its first leg and can
    /// be sent on.
    /// </summary>
    public IEnumerator DeliverCandy(int costomerNumber)
    {
        DummyMove candy = null;
        var scale = PinchZoom.Instance.CurrentScale();
        if (costomerNumber == 1)
        {
             candy = DummyMove.CreateDummyMove(CandyFill.rectTransform.position , Costomer1CandySpot.position, GameDesignData.Instance.ShokolatDesignData.ShokolatSprite1, false, new Quaternion(),scale, false, false);
        }
        else if (costomerNumber == 2)
        {
            candy = DummyMove.CreateDummyMove(CandyFill.rectTransform.position , Costomer2CandySpot.position, GameDesignData.Instance.ShokolatDesignData.ShokolatSprite2, false, new Quaternion(),scale, false, false);
        }
        else if (costomerNumber == 3)
        {
            candy = DummyMove.CreateDummyMove(CandyFill.rectTransform.position , Costomer3CandySpot.position, GameDesignData.Instance.ShokolatDesignData.ShokolatSprite3, false, new Quaternion(),scale, false, false);
        }

        // Polls once per frame until the first leg ends; DummyMove's own coroutine sets
        // ReachedDestination.
        while (!candy.ReachedDestination)
        {
            yield return new WaitForEndOfFrame();
        }
        // Short hold at the candy spot; the second leg then starts from wherever the sprite
        // currently is.
        yield return new WaitForSeconds(0.2f);
        if (costomerNumber == 1)
        {
            candy.MoveToPosition(GameManager.Instance.Costumer1.transform.position);
        }
        else if (costomerNumber == 2)
        {
            candy.MoveToPosition(GameManager.Instance.Costumer2.transform.position);
        }
        else if (costomerNumber == 3)
        {
            candy.MoveToPosition(GameManager.Instance.Costumer3.transform.position);
        }
        while (!candy.ReachedDestination)
        {
            yield return new WaitForEndOfFrame();
        }

        // The particle is parented under CandyParticleParrent and then moved to the customer's
        // world position.
        var candyParticle =  Instantiate(CandyParticlePrefab, CandyParticleParrent);
        if (costomerNumber == 1)
        {
            candyParticle.transform.position = GameManager.Instance.Costumer1.transform.position;
        }
        else if (costomerNumber == 2)
        {
            candyParticle.transform.position = GameManager.Instance.Costumer2.transform.position;
        }
        else if (costomerNumber == 3)
        {
            candyParticle.transform.position = GameManager.Instance.Costumer3.transform.position;
        }
        // IsActive is checked again at landing because the customer's state may have changed
        // during the flight. An inactive customer still gets the particle but no extra wait time.
        if (costomerNumber == 1 && GameManager.Instance.Costumer1.IsActive)
        {
            GameManager.Instance.Costumer1.AddToWaitTime();
        }
        else if (costomerNumber == 2 && GameManager.Instance.Costumer2.IsActive)
        {
            GameManager.Instance.Costumer2.AddToWaitTime();
        }
        else if (costomerNumber == 3 && GameManager.Instance.Costumer3.IsActive)
        {
            GameManager.Instance.Costumer3.AddToWaitTime();
        }

        // Reset again on landing, so the cooldown counts from the end of each delivery rather than
        // from the press.
        GameManager.Instance.shokolatTimer = 0;
        Destroy(candy.gameObject);
        
    }
    
    
    /// <summary>
    /// Same route as DeliverCandy but through DummyMove's Tut variants, which keep moving while the
    /// game is paused and never destroy the sprite themselves, so the Destroy at the end is the
    /// only cleanup.
    /// </summary>
    public IEnumerator TutDeliverCandy(int costomerNumber)
    {
        DummyMove candy = null;
        var scale = PinchZoom.Instance.CurrentScale();
        if (costomerNumber == 1)
        {
             candy = DummyMove.TutCreateDummyMove(CandyFill.rectTransform.position , Costomer1CandySpot.position, GameDesignData.Instance.ShokolatDesignData.ShokolatSprite1, false, new Quaternion(),scale);
        }
        else if (costomerNumber == 2)
        {
            candy = DummyMove.TutCreateDummyMove(CandyFill.rectTransform.position , Costomer2CandySpot.position, GameDesignData.Instance.ShokolatDesignData.ShokolatSprite2, false, new Quaternion(),scale);
        }
        else if (costomerNumber == 3)
        {
            candy = DummyMove.TutCreateDummyMove(CandyFill.rectTransform.position , Costomer3CandySpot.position, GameDesignData.Instance.ShokolatDesignData.ShokolatSprite3, false, new Quaternion(),scale);
        }

        while (!candy.ReachedDestination)
        {
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForSeconds(0.2f);
        if (costomerNumber == 1)
        {
            candy.TutMoveToPosition(GameManager.Instance.Costumer1.transform.position);
        }
        else if (costomerNumber == 2)
        {
            candy.TutMoveToPosition(GameManager.Instance.Costumer2.transform.position);
        }
        else if (costomerNumber == 3)
        {
            candy.TutMoveToPosition(GameManager.Instance.Costumer3.transform.position);
        }

        while (!candy.ReachedDestination)
        {
            yield return new WaitForEndOfFrame();
        }

        var candyParticle =  Instantiate(CandyParticlePrefab, CandyParticleParrent);
        if (costomerNumber == 1)
        {
            candyParticle.transform.position = GameManager.Instance.Costumer1.transform.position;
        }
        else if (costomerNumber == 2)
        {
            candyParticle.transform.position = GameManager.Instance.Costumer2.transform.position;
        }
        else if (costomerNumber == 3)
        {
            candyParticle.transform.position = GameManager.Instance.Costumer3.transform.position;
        }
        if (costomerNumber == 1 && GameManager.Instance.Costumer1.IsActive)
        {
            GameManager.Instance.Costumer1.AddToWaitTime();
        }
        else if (costomerNumber == 2 && GameManager.Instance.Costumer2.IsActive)
        {
            GameManager.Instance.Costumer2.AddToWaitTime();
        }
        else if (costomerNumber == 3 && GameManager.Instance.Costumer3.IsActive)
        {
            GameManager.Instance.Costumer3.AddToWaitTime();
        }

        GameManager.Instance.shokolatTimer = 0;
        Destroy(candy.gameObject);
        
    }

    /// <summary>
    /// Drains CandyFill by 5 per second, so a full bar (1) empties in about 0.2 s. Image clamps
    /// fillAmount to 0–1, so the last step lands on 0 and ends the loop.
    /// </summary>
    public IEnumerator FillBar()
    {
        while (CandyFill.fillAmount >0)
        {
            CandyFill.fillAmount -= Time.deltaTime * 5;
            yield return new WaitForEndOfFrame();
        }
    }

    private void OnDestroy()
    {
        _instance = null;
    }
}
