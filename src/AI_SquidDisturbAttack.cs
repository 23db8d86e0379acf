/*
 * Removes an overlay once the player taps or clicks its three pieces. Raycasts through the
 * "GUIcamera" camera store the name of the collider under a press in y and under a release in x.
 * When the two names match a piece, that piece slides down and a counter grows. The overlay is
 * destroyed after three matches or seven seconds.
 */
using UnityEngine; 

public class AI_SquidDisturbAttack : MonoBehaviour {

      /// <summary>
      /// Presses and releases farther than this distance from the camera are ignored.
      /// </summary>
      private float rayDistance = 100f; 
	private Ray ray; 
	private string x;
	private string y;
	private GameObject GuiCamera;
       public GameObject SquidDisturbAll;
	public GameObject SquidDisturb1;
	public GameObject SquidDisturb2;
	public GameObject SquidDisturb3;
	/// <summary>
	/// Counts matched press-release pairs. Hitting the same piece twice counts twice.
	/// </summary>
	private int count = 0;

	
   
    void OnEnable()
    {
	// This timeout is scheduled on every enable, so the overlay goes away even if the player never
	// finishes.
	Destroy(gameObject,7);
	GuiCamera = GameObject.Find("GUIcamera");
    }
 
    // Update is called once per frame
    void Update()
    {
	touchRay();
	mouseRay();

	// x is cleared after a match so one release counts only once. y is left as it is.
	if(y == x)
	{
		switch(x)
		{
		 case "SquidDisturb1":
				iTween.MoveTo(SquidDisturb1,iTween.Hash("y",-20,"time",3,"islocal",true));
				count += 1;
				// The third match schedules destruction one second later, which gives the last
				// slide time to begin.
				if(count==3)
				{
					count = 0;
					Destroy(gameObject,1f);
				}
				x="";
				break;
		 case "SquidDisturb2":
				iTween.MoveTo(SquidDisturb2,iTween.Hash("y",-20,"time",3,"islocal",true));
				count += 1;
				if(count==3)
				{
					count = 0;
					Destroy(gameObject,1f);
				}
				x="";
				break;
		 case "SquidDisturb3":
				iTween.MoveTo(SquidDisturb3,iTween.Hash("y",-20,"time",3,"islocal",true));
				count += 1;
				if(count==3)
				{
					count = 0;
					Destroy(gameObject,1f);
				}
				x="";
				break;


      
		}
	}
    }

    void Deactive()
    {
	gameObject.SetActive(false);
        iTween.MoveTo(SquidDisturb1,iTween.Hash("y",0,"time",1,"islocal",true));
	iTween.MoveTo(SquidDisturb2,iTween.Hash("y",0,"time",1,"islocal",true));
	iTween.MoveTo(SquidDisturb3,iTween.Hash("y",0,"time",1,"islocal",true));
    }

     void touchRay()
	{
		if (Input.touchCount > 0)
		{ 
		   
		   // Every touch is checked, so a press from one finger can pair with a release from
		   // another if both hit the same collider.
		   for(int i=0; i<Input.touchCount;i++)
		   {
				if (Input.GetTouch(i).phase == TouchPhase.Began)
				{

					ray = GuiCamera.camera.ScreenPointToRay(Input.GetTouch(i).position); 
					RaycastHit hit; 

					if (Physics.Raycast(ray, out hit, rayDistance))
					{  
		    			y = hit.collider.name;
					}
					

				}
				if (Input.GetTouch(i).phase == TouchPhase.Ended)
				{
					
					ray = GuiCamera.camera.ScreenPointToRay(Input.GetTouch(i).position); 
					RaycastHit hit; 

					if (Physics.Raycast(ray, out hit, rayDistance))
					{  
		    			x = hit.collider.name;
					}
					
					
				}
			}
	   
		} 
	}

	
	void mouseRay()
	{
		 // Mouse clicks follow the same press and release rule. This runs after touchRay, so in
		 // the same frame a mouse hit overwrites a touch hit.
		 if(Input.GetMouseButtonDown(0))
		 { 
		  ray = GuiCamera.camera.ScreenPointToRay(Input.mousePosition); 
		  RaycastHit hit; 		  
		  if (Physics.Raycast(ray, out hit, rayDistance))
		  {
			y = hit.collider.name;
		  }
		 }

		  if(Input.GetMouseButtonUp(0))
		 { 
		  ray = GuiCamera.camera.ScreenPointToRay(Input.mousePosition); 
		  RaycastHit hit; 		  
		  if (Physics.Raycast(ray, out hit, rayDistance))
		  {
			x =hit.collider.name;
		  }
		 }
	}


     
      
    
}
