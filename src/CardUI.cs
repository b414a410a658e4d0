/*
 * Drives one card in the hand: dragging it with the mouse, tilting it by its motion and deciding
 * on release whether it is used or returned. BeginDrag lifts the card out of its hand and sets
 * IsDragging. LateUpdate then follows the mouse, tracks whether the pointer is over the hand and
 * calls Release on mouse-up. Release either puts the card back into the hand's container or runs
 * its actions and asks the hand to remove it. SetInfo must be called before use so that
 * CurrentCard is set.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CardUI : MonoBehaviour
{
    private HandUI _lastHand;
    /// <summary>
    /// Falls back to HandUI.LastInstance whenever no hand has been stored.
    /// </summary>
    private HandUI LastHand { get { if (_lastHand == null) { _lastHand = HandUI.LastInstance; } return _lastHand; } set { _lastHand = value; } }

    public bool IsDragging = false;
    [SerializeField] float inertiaTiltMulti = 2;

    Vector3 inertiaTilt;
    Vector3 lastPosition;

    public bool IsOnHand = true;

    [SerializeField] Image Background;
    [SerializeField] Image Portrait;
    [SerializeField] Image CardBack;
    [SerializeField] TextMeshProUGUI TitleLabel;
    [SerializeField] TextMeshProUGUI DescriptionLabel;
    [SerializeField] GameObject OnHandEffect;

    [SerializeField]Animator Animer;

    private void OnEnable()
    {
        OnHandEffect.SetActive(false);
    }

    public void BeginDrag()
    {
        // The card's grandparent is taken as its hand. The card is then reparented to the hand's
        // parent, or to the main camera when no hand is found, so the hand's layout no longer
        // positions it while it is dragged.
        LastHand = transform.parent.parent.GetComponent<HandUI>();
        transform.SetParent(LastHand==null?Camera.main.transform:LastHand.transform.parent);

        IsDragging = true;
    }

    private void LateUpdate()
    {
        if (IsDragging)
        {
            // Releasing the mouse button ends the drag in the same frame, before any movement is
            // applied.
            if (Input.GetMouseButtonUp(0))
            {
                Release();
                return;
            }

            // Tilt is taken from how far the card moved since the previous frame. For example, an
            // x delta of 0.001 with a multiplier of 2 gives 20 degrees, and any result is clamped
            // to plus or minus 30 degrees.
            inertiaTilt = lastPosition - transform.position;
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0, 0, Mathf.Clamp(inertiaTilt.x * 10000 * inertiaTiltMulti, -30, 30)), Time.deltaTime * 2);
            // The position is saved before this frame's move, so the next frame's tilt reflects
            // this frame's motion.
            lastPosition = transform.position;


            Vector3 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Z is flattened to 0 so the card stays on the canvas plane and does not move toward
            // the camera's depth.
            mouse = new Vector3(mouse.x, mouse.y, 0);

            transform.position = Vector3.Lerp(transform.position, mouse, Time.deltaTime * 2);

            // IsOnHand only changes on a transition, so the effect is switched once per entry or
            // exit and not every frame. The effect shows while the pointer is away from the hand.
            if (LastHand.IsMouseOnHand)
            {
                if (IsOnHand == false)
                {
                    IsOnHand = true;

                    OnHandEffect.SetActive(false);
                }
            }
            else
            {
                if (IsOnHand == true)
                {
                    IsOnHand = false;

                    OnHandEffect.SetActive(true);
                }
            }
        }
    }
    public void Release()
    {
        IsDragging = false;

        // A card dropped over the hand goes back into it, and one dropped elsewhere is used.
        if (IsOnHand)
        {
            Retreive();
        }
        else
        {
            UseCard();
        }
    }
    public void Retreive()
    {
        if (LastHand == null)
        {
            LastHand = HandUI.LastInstance;
        }

        // Reparenting into the hand's Container returns the card to the hand's layout.
        transform.SetParent(LastHand.Container);

        AudioControl.Instance.Play(ContentPlayer.MiscData.CardCancelSound);
    }

    public bool IsFrontFaced;
    public Card CurrentCard;
    public void SetInfo(Card card)
    {
        CurrentCard = card;

        TitleLabel.text = CurrentCard.Name;
        DescriptionLabel.text = CurrentCard.Description;

        Background.sprite = CurrentCard.CardTheme;
        CardBack.sprite = CurrentCard.CardBack;
        Portrait.sprite = CurrentCard.Icon;

        TitleLabel.font = CORE.Instance.AvailableFonts[CurrentCard.FontIndex];
        TitleLabel.color = CurrentCard.FontColor;

        // The description takes the title's font and color, so both texts always match.
        DescriptionLabel.font = TitleLabel.font;
        DescriptionLabel.color = TitleLabel.color;
    }

    public void UseCard()
    {
        // Actions run one after another in list order.
        foreach (GameAction action in CurrentCard.OnUseActions)
        {
            action.Execute();
        }

        AudioControl.Instance.Play(ContentPlayer.MiscData.CardUseSound);

        // The hand is asked to remove this card's slot once its actions and sound are done.
        LastHand.DestroyCardSlot(this);
    }

    public void DisposeCard()
    {
        Animer.SetTrigger("Dispose");
    }
    public void OnAnimationExit()
    {
        // Deactivating the object hides the card without destroying it.
        gameObject.SetActive(false);
    }

    public void FlipFront()
    {
        IsFrontFaced = true;
        Animer.SetBool("ShowFace", IsFrontFaced);
    }
    public void FlipBack()
    {
        IsFrontFaced = false;
        Animer.SetBool("ShowFace", IsFrontFaced);
    }
}
