/*
 * Ally characters play their action animation when clicked, unless GameManager currently refuses
 * the click.
 */
using UnityEngine;

public class CommonAllyController : CommonCharacter
{
    private void OnMouseDown()
    {
        if (GameManager.Instance.IsClickable(gameObject))
        {
            _OnMouseDown();
        }
    }

    public virtual void _OnMouseDown()
    {
        AnimAction();
    }
}
