using UnityEngine;

public class JoystickTest : MonoBehaviour
{
    public bool show;
    public Texture areaJ, stickJ;
    public float radius;
    public static JoystickTest joy;

    Rect rectArea;
    Rect rectStick;
    Vector2 centr;
    Vector2 tempStickPos;//Если просто запомнить стартовые координаты, то джостик не будет рассчитывать смещение 
    Vector2 speed;//Координаты, на которые смещён стик

    public string coord = string.Empty;
    public bool joyActive = true;

    void Start()
    {
        joy = this;
        enabled = true;
        rectArea = new Rect(0, 0, Screen.height / 4, Screen.height / 4);
        rectStick = new Rect(0, 0, Screen.height / 8, Screen.height / 8);
        radius = Screen.height / 8;
    }
    
    void OnGUI()
    {
        if (show && joyActive)
        {
            GUI.DrawTexture(rectArea, areaJ);
            GUI.DrawTexture(rectStick, stickJ);
        }
    }
  
    
    static public Vector2 JoyXY()
    {//Возвращает текущую скорость джойстика
        if (joy.joyActive)
        {
            return joy.speed;
        } else
        {
            return new Vector2(0f, 0f);
        }
    }   

    public static JoystickTest Off()
    {
        joy.joyActive = false;
        return joy;
    }

    public static void On()
    {
        joy.joyActive = true;
    }

    public void UpdateC()
    {
        if(Input.GetMouseButtonDown(0))
        {
            float tempTouchPosX = Input.mousePosition.x;
            float tempTouchPosY = Screen.height - Input.mousePosition.y;//Координаты начала ввода
            //Размещаем основание джойстика от тача и прямо по центру
            rectArea.x = tempTouchPosX - radius;
            rectArea.y = tempTouchPosY - radius;
            //Устанавливаем стик по центру джойстика
            rectStick.x = rectArea.x + (radius / 2);
            rectStick.y = rectArea.y + (radius / 2);
            //Запоминаем позицию стика, для расчётов смещения
            tempStickPos.x = rectStick.x;
            tempStickPos.y = rectStick.y;
            //Т.к. джойстик будет виден только при зажатии, то в первом же условии рисуем его, и запоминаем координаты центра
            centr.x = tempTouchPosX;
            centr.y = Input.mousePosition.y;
            show = true;
        }
        if(Input.GetMouseButton(0))
        {//на протяжении зажатие ставим координаты стика в соответствии с положением тача
            //Для осей OY и OX координаты смещаются в противоположные стороны
            Vector2 tempMousePos;
            tempMousePos.x = tempStickPos.x - (centr.x - Input.mousePosition.x);
            tempMousePos.y = tempStickPos.y + (centr.y - Input.mousePosition.y);

            speed.x = (tempStickPos.x - rectStick.x) / -radius;
            speed.y = (tempStickPos.y - rectStick.y) / radius;
            if (speed.x < -1.0f)
            {
                speed.x = -1.0f;
            }
            if (speed.x > 1.0f)
            {
                speed.x = 1.0f;
            }
            if (speed.y < -1.0f)
            {
                speed.y = -1.0f;
            }
            if (speed.y > 1.0f)
            {
                speed.y = 1.0f;
            }
            float distance = Vector2.Distance(centr, new Vector2(Input.mousePosition.x, Input.mousePosition.y));
            if (distance > radius)
            {
                Vector2 offsetPos = (centr - new Vector2(Input.mousePosition.x, Input.mousePosition.y)).normalized * radius;
                rectStick.x = tempStickPos.x - offsetPos.x;
                rectStick.y = tempStickPos.y + offsetPos.y;
            }
            else
            {
                rectStick.x = tempMousePos.x;
                rectStick.y = tempMousePos.y;
            }
        }
        if(Input.GetMouseButtonUp(0))
        {
            //При отжатии стик должен вернуться в исходное положение и обнулить скорость, делаем исходные координаты невидимыми
            speed = Vector2.zero;
            show = false;
        }
    }
}
