/*
 * Runs a scripted intro. Start moves this object along the iTween path "intro" for 20 seconds and
 * names Escape to run on completion. Once camara drops below y -14, Update keeps both cameras
 * aimed, moves the objective forward while its Walk2 state plays, and zooms the intro camera once
 * flagged. Escape swaps cameras, plays ArmFlex4, turns the view to the bomb, sends Play to reloj,
 * and finally activates camerafter.
 */
using UnityEngine;
using System.Collections;

public class trailer : MonoBehaviour
{
    public GameObject objective;
    public GameObject bomb;
    public GameObject camara;
    public GameObject camaraintro;
    public GameObject camerafter;
    public float walkSpeed;


    /// <summary>
    /// Set false once camara passes below y -14 and never set back to true.
    /// </summary>
    private bool goingdown = true;
    private Animator frank;
    private bool lookboom;
    private bool isZoomed;
    private int zoom = 10;
    private int smooth = 10;
    private GameObject clocky;

    void Start () {

    clocky = GameObject.Find("reloj");
    frank = objective.GetComponent<Animator>();
    iTween.MoveTo(gameObject,iTween.Hash("path",iTweenPath.GetPath ("intro"),"time",20,"easetype",iTween.EaseType.linear,  "oncomplete","Escape"));
    camaraintro.active = false;

    }

    void Update () {


        if(camara.transform.position.y < -14){
            goingdown = false;
        }

        if(goingdown==false)
        {
        camara.transform.LookAt(objective.transform.position + new Vector3(0,1,0));
        
            if(lookboom == false)
            {
            camaraintro.transform.LookAt(objective.transform.position + new Vector3(0,0.5f,0));
            }else
            {
            camaraintro.transform.LookAt(bomb.transform.position + new Vector3(0,0,0));
            }
        
        
        if(frank.GetCurrentAnimatorStateInfo(0).IsName("Walk2")){
          objective.transform.Translate(0, 0, walkSpeed * Time.deltaTime);
          
          }
          if(isZoomed){
          // Eases the field of view toward zoom. With a field of view of 60 and a deltaTime of
          // 0.02, the factor is 0.2, so 60 becomes 50.
          camaraintro.camera.fieldOfView = Mathf.Lerp(camaraintro.camera.fieldOfView, zoom, Time.deltaTime * smooth);
          
          }
          }
          }

    IEnumerator Escape(){

    yield return new WaitForSeconds(.8f);
    camara.active = false;
    camaraintro.active = true;
    frank.Play("ArmFlex4");
    yield return new WaitForSeconds(4.5f);
    lookboom = true;
    isZoomed = true;
    clocky.SendMessage("Play");
    yield return new WaitForSeconds(7.5f);

    camaraintro.active = false;
    camerafter.active = true;

    }
}
