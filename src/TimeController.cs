/*
 * Supplies game time scaled by a selectable speed, with two pause levels: a normal pause and a
 * stronger power pause. DeltaTime and Speed drop to zero under either pause. PowerDeltaTime and
 * PowerSpeed stop only under the power pause, for code that must keep running while the game is
 * normally paused.
 */
using UnityEngine;

public class TimeController : CSingleton<TimeController>
{
    private bool _pause = false; // 외부에서 Pause 체크하는 변수
    private bool _powerPause = false; // 시스템 적으로 강제하는 Pause로 외부에서 Pause로 해도 사용가능하게 하고 싶을 때
    private float speed; // 실제 사용할 speed 변수
    // 프로퍼티 재정의
    public float DeltaTime
    {
        get
        {
            // With speed 2 and a 0.016 s frame this gives 0.032; with the normal pause set it is
            // 0, while PowerDeltaTime stays 0.032.
            if (Pause || PowerPause) return 0.0f;
            else return Time.deltaTime * Speed;
        }
    }
    public float PowerDeltaTime
    {
        get
        {
            if (PowerPause) return 0.0f;
            else return Time.deltaTime * PowerSpeed;
        }
    }
    public float FixedDeltaTime
    {
        get
        {
            // Pause already reports true during a power pause, so this also stops then.
            if (Pause) return 0.0f;
            else return Time.fixedDeltaTime * Speed;
        }
    }

    public float Speed
    {
        get
        {
            if (Pause || PowerPause) return 0.0f;
            else return speed;
        }

        private set
        {
            speed = value;
        }
    }
    public float PowerSpeed
    {
        get
        {
            if (PowerPause) return 0.0f;
            else return speed;
        }
    }
    public bool Pause
    {
        get
        {
            // A power pause overrides _pause without changing it, so lifting the power pause
            // restores the earlier normal pause state.
            if (PowerPause) return PowerPause;
            else return _pause;
        }

        private set
        {
            _pause = value;
        }
    }

    public bool PowerPause
    {
        get
        {
            return _powerPause;
        }

        private set
        {
            _powerPause = value;
        }
    }

    // 게임의 초기 설정 정의
    private void Awake()
    {
        Speed = 1;
        Pause = false;
        PowerPause = false;
    }

    // 강제 Pause
    public void SetPause(bool value)
    {
        Pause = value;
    }

    public void SetPowerPause(bool value)
    {
        PowerPause = value;
    }

    // 스피드 변경 함수
    public void SetSpeedX1()
    {
        Speed = 1;
    }
    public void SetSpeedX2()
    {
        Speed = 2;
    }
    public void SetSpeedX5()
    {
        Speed = 5;
    }
    public void SetSpeedX10()
    {
        Speed = 10;
    }
}
