/*
 * Loops a bow animation between a move phase lasting timeMove seconds and a fire phase lasting
 * timeFire seconds, setting the Animator's IsFire flag at each switch. The loop only starts once
 * OnStartMove or OnStartFire is called, and both phases share curTime, which is reset at each
 * switch.
 */
using UnityEngine;

public class BowUIAnim : MonoBehaviour
{
    public bool isMove;
    public float timeMove;
    public bool isFire;
    public float timeFire;
    public float curTime;
    public Animator anim;

    void Awake()
    {
        anim = GetComponent<Animator>();
    }
    
    // Update is called once per frame
    void Update()
    {
        if(isMove){            
            curTime += Time.deltaTime;
            if(curTime > timeMove){
                isMove = false;                
                OnStartFire();
            }
            // Returning here stops a move-to-fire switch from also advancing the new fire timer in
            // the same frame.
            return;
        }
        if(isFire){
            curTime += Time.deltaTime;
            if(curTime > timeFire){
                isFire = false;                
                OnStartMove();
            }
        }
    }

    public void OnStartMove(){
        curTime = 0;
        isMove = true;
        isFire = false;
        anim.SetBool("IsFire",false);
    }

    public void OnStartFire(){
        curTime = 0;
        isFire = true;
        isMove = false;
        anim.SetBool("IsFire",true);
    }
}
