/*
 * Fans the card views under Container between two border markers, easing each one every frame
 * toward a spot on an arch, and tracks whether the mouse is over the hand. New cards come from a
 * pool and start at the container's position, so Update glides them out into the fan. Removed
 * cards are moved out of Container to this object before disposal, so layout passes and name
 * lookups stop seeing them.
 */
using System.Collections.Generic;
using UnityEngine;
public class HandUI : MonoBehaviour
{
    public static HandUI LastInstance;
    public Transform Container;
    [SerializeField] private Transform leftBorder,rightBorder;
    [SerializeField] private float offsetHeight,InterpolationSpeed=2f;
    public bool IsMouseOnHand=false;
    public Bounds HandBounds;
    void Awake()
    {
        LastInstance=this;
        // Depth is infinite so the z of the world-space mouse point never decides containment;
        // width and height are the offsets between the two borders.
        HandBounds=new Bounds(transform.position,new Vector3(rightBorder.position.x-leftBorder.position.x,rightBorder.position.y-leftBorder.position.y,float.PositiveInfinity));
    }
    void Update()
    {
        for (int i=0;i<Container.childCount;i++)
        {
            Transform cardTransform=Container.GetChild(i);
            // This is the card's position along the fan, from 0 to 1, at the middle of its share.
            // With four cards the rates are 0.125, 0.375, 0.625 and 0.875; a lone card sits at 0.5.
            float childRate=(float)i/Container.childCount+(0.5f/Container.childCount);
            Vector3 targetPosition=Vector3.Lerp(leftBorder.position,new Vector3(rightBorder.position.x,leftBorder.position.y,leftBorder.position.z),childRate);
            if(childRate<0.5f)
            {
                // The left half rises toward offsetHeight: at rate 0.125 the input is 0.25 and
                // SmoothStep gives about 0.16 of offsetHeight, while a lone card at 0.5 takes the
                // other branch and gets the full height.
                targetPosition+=new Vector3(0,Mathf.SmoothStep(0,offsetHeight,Mathf.InverseLerp(0,0.5f,childRate)),0);
            }
            else
            {
                targetPosition+=new Vector3(0,Mathf.SmoothStep(offsetHeight,0,Mathf.InverseLerp(0.5f,1f,childRate)),0);
            }
            cardTransform.position=Vector3.Lerp(cardTransform.position,targetPosition,Time.deltaTime*InterpolationSpeed);
            // Tilt runs from 30 degrees at the left end to -30 at the right, so rates 0.125 and
            // 0.875 give 22.5 and -22.5 degrees.
            cardTransform.rotation=Quaternion.Lerp(cardTransform.rotation,Quaternion.Euler(0,0,Mathf.Lerp(30,-30,childRate)),Time.deltaTime*InterpolationSpeed);
        }
        Vector3 MousePosition=Camera.main.ScreenToWorldPoint(Input.mousePosition);
        IsMouseOnHand=HandBounds.Contains(MousePosition);
    }
    public void DrawCard(Card card)
    {
        if (card==null)
        {
            Debug.LogError("NO CARD TO DRAW");
            return;
        }
        CardUI GeneratedCard=ResourcesLoader.Instance.GetRecycledObject("CardUI").GetComponent<CardUI>();
        GeneratedCard.transform.SetParent(Container,false);
        GeneratedCard.transform.localScale=Vector3.one;
        GeneratedCard.transform.position=Container.position;
        GeneratedCard.SetInfo(card.Clone());
        AudioControl.Instance.Play(ContentPlayer.MiscData.CardDrawSound);
    }
    public void DestroyHand()
    {

        // Slots are gathered first because DestroyCardSlot reparents each one out of Container,
        // which would shift the child indices under a direct loop.
        List<CardUI> cardsToDestroy=new List<CardUI>();
        for (int i=0;i<Container.childCount;i++)
        {
            cardsToDestroy.Add(Container.GetChild(i).GetComponent<CardUI>());
        }
        while(cardsToDestroy.Count>0)
        {
            DestroyCardSlot(cardsToDestroy[0]);
            cardsToDestroy.RemoveAt(0);
        }
        AudioControl.Instance.Play(ContentPlayer.MiscData.CardClearAllSound);
    }
    public void DestroyCard(Card card)
    {
        DestroyCardSlot(GetCardSlot(card));
    }
    public void DestroyCardSlot(CardUI slot)
    {
        if (slot==null)
        {
            return;
        }
        slot.transform.SetParent(transform);
        slot.DisposeCard();
    }
    /// <summary>
    /// Matches by Name in child order, so with duplicate names the leftmost slot wins; children
    /// without a CardUI are skipped, and null means no match.
    /// </summary>
    public CardUI GetCardSlot(Card card)
    {
        for (int i=0;i<Container.childCount;i++)
        {
            CardUI child=Container.GetChild(i).GetComponent<CardUI>();
            if (child==null)
            {
                continue;
            }
            if (child.CurrentCard.Name==card.Name)
            {
                return child;
            }
        }
        return null;
    }
}
