using UnityEngine;

public class AutoDoor : MonoBehaviour
{
    public Animator doorAnimator;

    public void OpenDoor() // 문 여는 함수
    {
        // A normalized time of 0 restarts the clip even when the door is already in that state.
        doorAnimator.Play("Open", 0, 0.0f);
    }

    public void CloseDoor() // 문 닫는 함수
    {
        doorAnimator.Play("Close", 0, 0.0f);
    }
}
