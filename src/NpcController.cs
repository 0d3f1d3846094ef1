using UnityEngine;

/// <summary>
/// Base class for talkable characters. Subclasses override IsCollision, which fires when Space is
/// pressed while touching the player.
/// </summary>
public class NpcController : MonoBehaviour
{

    protected bool _isCollisionPlayer;

    public Renderer communicationPop; // 팝업을 담는 용도
    /// <summary>
    /// These are collision callbacks, not trigger callbacks, so both colliders must be non-trigger
    /// and one side needs a Rigidbody2D.
    /// </summary>
    protected void OnCollisionEnter2D(Collision2D col)
    {
       
        if (Function.DistinguishLayerName(col.gameObject, "Player")) // 충돌 컴포넌트의 레이어 이름의 "Player"와 같으면
        {
            _isCollisionPlayer = true; // 충돌했으니 true
        }
    }

    protected void OnCollisionExit2D(Collision2D collision)
    {
        if (Function.DistinguishLayerName(collision.gameObject, "Player")) // 충돌 컴포넌트의 레이어 이름의 "Player"와 같으면
        {
            _isCollisionPlayer = false;// 충돌이 멈췄으니 false  
        }
    }

    protected void Update()
    {
        // communicationPop must be assigned, because it is set every frame.
        if (_isCollisionPlayer) communicationPop.enabled = true; // 충돌했을 때 팝업을 보여줌  
        else communicationPop.enabled = false;  
        if (_isCollisionPlayer && Input.GetKeyDown(KeyCode.Space))
        {
            IsCollision();
        }        
    }

    protected virtual void IsCollision()
    {
       
    }
}
