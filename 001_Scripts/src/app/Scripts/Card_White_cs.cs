/*
 * A MonoBehaviour whose card selection and release hooks are empty virtual methods, so they do
 * nothing unless a subclass overrides them.
 */
using System;
using UnityEngine;
[Serializable]
public class CardBehaviour : MonoBehaviour
{
    public virtual void Card_White()
    {
    }

    public virtual void OnCardSelected()
    {
    }

    public virtual void OnCardReleased()
    {
    }

    public virtual void Main()
    {
    }

    public CardBehaviour()
    {
    }
}
