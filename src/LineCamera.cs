/*
 * Moves this object toward endPoint's position over duration seconds with a DOTween tween, using
 * the chosen ease and loop type; a loopCount of -1 loops without end.
 */
using UnityEngine;
using DG.Tweening;

public class LineCamera : MonoBehaviour
{
    public Ease myEase;
    public LoopType myLoop;
    public Transform endPoint;
    public float duration = 8f;
    public int loopCount = -1;

    // Use this for initialization
    void Start()
    {
        if (!endPoint){ return; }
        DG.Tweening.DOTween.Init(false, true, LogBehaviour.ErrorsOnly);
        transform.DOMove(endPoint.position, duration, false).SetEase(myEase).SetLoops(loopCount, myLoop);
    }
}
