using UnityEngine;

public class DoorController : MonoBehaviour
{
    public AutoDoor door; // 여기다가 인스펙터 창에 있는 AutoDoor를 넣어서 거기에 내장되어 있는 함수를 사용할 예정

    
    /// <summary>
    /// This collider must be a trigger. The door opens on every Player-layer entry and closes on
    /// every exit.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision) // 만약 다른 트리거와 이 트리거의 영역에 들어가면 열리기
    {
        if (Function.DistinguishLayerName(collision.gameObject, "Player")) // 충돌 컴포넌트의 레이어 이름의 "Player"와 같으면
        {
            door.OpenDoor();
        }
    }

    private void OnTriggerExit2D(Collider2D collision) // 만약 다른 트리거가 이 트리거의 영역에서 나가면 닫히기
    {
        if (Function.DistinguishLayerName(collision.gameObject, "Player")) // 충돌 컴포넌트의 레이어 이름의 "Player"와 같으면
        {
            door.CloseDoor();
        }
    }    
}
