// Stand-in for the tween library behind TweenAlpha, TweenPosition and TweenRotation: nothing is
// drawn, so a tween only runs for its duration and then fires onFinished, which the scene wires.
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class Tween : MonoBehaviour
{
    public float duration = 1f;
    public UnityEvent onFinished = new UnityEvent();

    public void PlayForward() => StartCoroutine(Run());

    public void PlayReverse() => StartCoroutine(Run());

    private IEnumerator Run()
    {
        yield return new WaitForSeconds(duration);
        onFinished.Invoke();
    }
}

public class TweenAlpha : Tween
{
}

public class TweenPosition : Tween
{
}

public class TweenRotation : Tween
{
}
