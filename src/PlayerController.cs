using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    public Inventory inventory; // 인벤토리 클래스
    public UIManager uiManager; // UI매니저 클래스
    public int cash; // 캐쉬 
    public int playerSpeed;
    public int dashSpeed;
    public int normalSpeed;
    public float Stamina = 10f;
    public bool Dashing = false;


    private float _xMove;
    private float _yMove;

    public Rigidbody2D rigidBody2D;
    public Animator animator; // 현재의 애니메이션 상태를 넣을 애니메이터
    public Slider staminaBar;

    void Start()
    {
        // Both speeds are derived once from the inspector value, so a playerSpeed of 4 gives a
        // dash of 12. Later edits to playerSpeed are overwritten by these.
        normalSpeed = playerSpeed;
        dashSpeed = playerSpeed * 3;
        // Replaces any inspector inventory. The back-reference must be set before any AddItem,
        // since Inventory calls player.ShowInventoryInUI.
        inventory = new Inventory();
        inventory.player = this;
        uiManager.ShowCash(cash);

    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Z)) Dashing = true;
        if (Input.GetKeyUp(KeyCode.Z)) Dashing = false;
        if (Dashing) // 달리기중
        {
            // Stamina changes per frame, not per second. At 60 fps, 0.025 × 60 = 1.5 per second,
            // so a full bar of 10 drains in about 6.7 s.
            if (Stamina > 0)
                playerSpeed = dashSpeed;
            else
                playerSpeed = normalSpeed;

            // The 0.1 dead zone stops leftover tiny velocity from draining stamina.
            if ((rigidBody2D.velocity.x < -0.1f || rigidBody2D.velocity.x > 0.1f || rigidBody2D.velocity.y < -0.1f || rigidBody2D.velocity.y > 0.1f)) // 플레이어가 움직일 때 스태미나를 깎음
                {
                if (Stamina > 0)
                    Stamina -= 0.025f;
            }
        }
        else // 그냥 모드
        {
            playerSpeed = normalSpeed;
            if (Stamina < 10) // 달리지 않을 때 스태미나를 채움
            {
                // Steps of 0.025 can overshoot slightly, for example 9.99 → 10.015, and the bar
                // shows Stamina / 10.
                Stamina += 0.025f;
            }
        }
        staminaBar.value = Stamina / 10f;

        // GetAxisRaw gives -1, 0 or 1 with no smoothing, so diagonal movement is √2 times faster.
        _xMove = Input.GetAxisRaw("Horizontal") * playerSpeed;
        _yMove = Input.GetAxisRaw("Vertical") * playerSpeed;

        
        // With no horizontal input, the last facing is kept.
        if (_xMove > 0) // 키 입력이 오른쪽이면 오른쪽(방향 전환)
        {
            transform.rotation = Quaternion.Euler(0, 180, 0);
        }
        else if (_xMove < 0) // 키 입력이 왼쪽이면 왼쪽(방향 전환)
        {
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }

        animator.SetFloat("MoveX", _xMove); // 애니메이션 파라미터를 건들기 위한 함수
        animator.SetFloat("MoveY", _yMove);

        rigidBody2D.velocity = new Vector2(_xMove, _yMove);

    }

    public void ShowInventoryInUI()
    {
        uiManager.ShowInventory(inventory.ItemStorage);
               
    }
    public void AddCash(int value) //추가함수 ( 캐시 부분 UI 패턴에 써놈)
    {
        cash += value;
        uiManager.ShowCash(cash); 
    }

    public bool RemoveCash(int value) // 캐시 부분 UI 패턴에 써놈
    {
        // When cash is insufficient, cash and UI stay unchanged and the caller gets false.
        if (cash >= value)
        {
            cash -= value;
            uiManager.ShowCash(cash); 
            return true;
        }

        return false;
    }
}
