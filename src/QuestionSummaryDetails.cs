/*
 * Invokes its SimpleButton callbacks, then turns an arrow by 180 degrees on every click, so it
 * alternates between two orientations.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class QuestionSummaryDetails : SimpleButton
{ 
    [SerializeField]
    private Transform _arrow;

    public override void OnPointerClick(PointerEventData data)
    {
        base.OnPointerClick(data);
        _arrow.localEulerAngles += new Vector3(0, 0, 180);
    }
}
