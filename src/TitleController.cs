using UnityEngine;
using System.Collections.Generic;
using System;

public class TitleController : MonoBehaviour {

	//enums for the different pages available on the title screen 
	private enum menuPage
	{
		title,
		selectMode,
		selectEvent,
		selectStage,
		selectDifficulty,
		selectCampaign,
		options,
		resetScores
	}

	//menu object cursor that will point to selected menu items. Internal references to the active menu states
	private menuPage curPage;					//reference to our current page 
	/// <summary>
	/// Sets the wrap range in SetMenuOption; it is zero between ClearMenuOptions and the first
	/// CreateMenuOption.
	/// </summary>
	private int pageMenuItemCount;				//the number of menu items on the active page. Used for hover and limiting the menu navigation
	public int selectedMenuOption;              //index of the menu object that is currently selected 
    /// <summary>
    /// Pushed before moving to a deeper page and popped when returning with a zero selection in
    /// ShowMenuPage.
    /// </summary>
    public List<int> previousMenuOptions;       //a LIFO stack of menu options, e.g the parents of our current menu level
	private GlobalSettingsController.gameEventType selectedEvent;					//reference to currently selected event type
	private GlobalSettingsController.gameStage selectedStage;						//reference to currently selected game stage
	private GlobalSettingsController.gameDifficulty selectedDifficulty;				//reference to the currently selected game difficulty

	//Render and overlay objects for the title
	public GameObject uiObject;					//a reference to our UI element (particle emitters, cursor etc)
    public GameObject menuCursor;				//the GameObject that will act as our cursor i.e a starship that points to menu items
    public TextMesh menuItemPrefab;
	public GameObject menuItemAnchor;	        //our anchor position to place menu items
	public GameObject oculusController;			//our oculus comtroller for camera management etc
	public float menuItemOffset = 5f;	        //vertical offset for rendering each menu item in the menu list
	
	//score references
	private string dateToday;					//grab our date today to use as our storage key string identifier e.g "score_01_04_2015"
	public TextMesh topScoreTodayText;			//UI gameobject that will render our top score for today inside the UI
	public TextMesh topScoreAllTimeText;		//UI gameobject that will render our all time top score
	private int topScoreToday;					//the value of our top score for today
	private int topScoreAllTime;				//the value of our top score for all time

	//default string values for our leaderboard
	private const string SCORE_TODAY_STRING = "Top Score Today: ";
	private const string SCORE_ALL_TIME_STRING = "Top Score All Time: ";

	//default values used to reset our leaderboard
	private const int DEFAULT_TODAY_TOP_SCORE = 0;
	private const int DEFAULT_ALL_TIME_TOP_SCORE = 0;

	void Start () 
	{
		//unlock our cursor so we can use the mouse
		Screen.lockCursor = false;
		Screen.showCursor = true;
		
		//init our previous menu options stack
		previousMenuOptions = new List<int>();

		//read and show our top scores
		dateToday = GlobalSettingsController.GetScoreTodayKey();
		topScoreToday = PlayerPrefs.GetInt(dateToday, DEFAULT_TODAY_TOP_SCORE);
		topScoreAllTime = PlayerPrefs.GetInt(GlobalSettingsController.SCORE_ALL_TIME_KEY, DEFAULT_ALL_TIME_TOP_SCORE);
		topScoreTodayText.text = SCORE_TODAY_STRING + topScoreToday;
		topScoreAllTimeText.text = SCORE_ALL_TIME_STRING + topScoreAllTime;

		//show title page
		ShowMenuPage(menuPage.title);
	}

	//query our input each frame, determine state
	void Update () {
        if (Input.GetButtonDown("Direction Up"))
        {
            //title option up
            SetMenuOption(selectedMenuOption - 1);
        }
        else if (Input.GetButtonDown("Direction Down"))
        {
            //title option down
            SetMenuOption(selectedMenuOption + 1);
        }
        else if (Input.GetButtonDown("Fire"))
        {
            //select menu option
            SelectMenuOption();
        }
        else
        {
            //check our mouse raycast, is it hovering any of our menu items? Set the active menu option accordingly
            Ray mouseRayCast = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            //send our ray through to see if it's colliding with our menu item colliders
            if (Physics.Raycast(mouseRayCast, out hit))
            {
                //check for a collider, and if found, set it to our selected menu option
                GameObject curMenuOption = hit.collider.gameObject;

                //set our menu option
                int surfMenuOption = Int32.Parse(curMenuOption.name);
                SetMenuOption(surfMenuOption);
            }

            //clear scores and reload the title
            if (Input.GetKeyDown("z"))
            {
                // Clears every PlayerPrefs key, not only scores, then reloads the scene so the
                // fresh state is read from scratch.
                PlayerPrefs.DeleteAll();
                Application.LoadLevel("Title");
            }
        }
	}
	
	//move our cursor up and down the menu items
	private void SetMenuOption(int i)
	{
		selectedMenuOption = i;
		
		//cursor cannot go below 0 i.e wrap to the bottom of the current menu
		if (selectedMenuOption < 0)
		{
			// Wraps up from the first item to the last, e.g. with 4 items an index of -1 becomes
			// 3.
			selectedMenuOption = pageMenuItemCount - 1;
		}
		//cursor cannot go below bottom of the menu level i.e wrap to the top
		if (selectedMenuOption > pageMenuItemCount-1)
		{
			// Wraps down from the last item to the first; also catches a hover index beyond a
			// shorter page.
			selectedMenuOption = 0;
		}
		
		//debug
		Debug.Log("New menu selection is " + selectedMenuOption);
		
		//set the cursor offset to the new menu option
		menuCursor.transform.position = new Vector3(menuCursor.transform.position.x, menuItemAnchor.transform.position.y - (menuItemOffset * selectedMenuOption), menuCursor.transform.position.z);
	}
	
	//determine what our action we should take for the currently selected menu option and page
	private void SelectMenuOption()
	{
		//debug
		Debug.Log("Actioning menu item " + selectedMenuOption + " from the page " + curPage.ToString());
		
		switch(curPage)
		{
			case menuPage.title:
			
				if (selectedMenuOption == 0)
				{
					//add previous option to stack
					AddMenuItemToStack(selectedMenuOption);
				
					//start, show select mode page
					ShowMenuPage(menuPage.selectMode);
				}
				else if (selectedMenuOption == 1)
				{
					//add previous option to stack
					AddMenuItemToStack(selectedMenuOption);
				
					//options, show the options page
					ShowMenuPage(menuPage.options);
				}
				else if (selectedMenuOption == 2)
				{
					//quit, just quit the application
					Application.Quit();
				}
			
				break;
			
			
			case menuPage.selectMode:
			
				if (selectedMenuOption == 0)
				{
					//back, return to previous page
					ShowMenuPage(menuPage.title);
				}
				else if (selectedMenuOption == 1)
				{
					//add previous option to stack
					AddMenuItemToStack(selectedMenuOption);
				
					//show select event
					ShowMenuPage(menuPage.selectEvent);
				}
				else if (selectedMenuOption == 2)
				{
					//add previous option to stack
					AddMenuItemToStack(selectedMenuOption);
				
					//show select campaign
					ShowMenuPage(menuPage.selectCampaign);
				}
			
				break;
			
			case menuPage.selectEvent:
			
				if (selectedMenuOption == 0)
				{
					//back to select mode
					ShowMenuPage(menuPage.selectMode);
				}
				else if (selectedMenuOption == 1)
				{
					//add previous option to stack
					AddMenuItemToStack(selectedMenuOption);
					
					//set our event
					selectedEvent = GlobalSettingsController.gameEventType.cannon;

					//show select stage page
					ShowMenuPage(menuPage.selectStage);
				}
				else if (selectedMenuOption == 2)
				{
					//add previous option to stack
					AddMenuItemToStack(selectedMenuOption);
					
					//set our event
					selectedEvent = GlobalSettingsController.gameEventType.hangGlider;
					
					//show select stage page
					ShowMenuPage(menuPage.selectStage);
				}
				else if (selectedMenuOption == 3)
				{
					//add previous option to stack
					AddMenuItemToStack(selectedMenuOption);
					
					//set our event
					selectedEvent = GlobalSettingsController.gameEventType.highDive;
				
					//show select stage page
					ShowMenuPage(menuPage.selectStage);
				}
				
				//set the global
				GlobalSettingsController.selectedEventType = selectedEvent;
				
				break;
				
			case menuPage.selectStage:
			
				if (selectedMenuOption == 0)
				{
					//back to select event
					ShowMenuPage(menuPage.selectEvent);
				}
				else if (selectedMenuOption == 1)
				{
					//add previous option to stack
					AddMenuItemToStack(selectedMenuOption);
					
					//set our stage
					selectedStage = GlobalSettingsController.gameStage.networkTraveler;
					
					//show select difficulty page
					ShowMenuPage(menuPage.selectDifficulty);
				}
				else if (selectedMenuOption == 2)
				{
					//add previous option to stack
					AddMenuItemToStack(selectedMenuOption);
					
					//set our stage
					selectedStage = GlobalSettingsController.gameStage.blackstrap;
					
					//show select difficulty page
					ShowMenuPage(menuPage.selectDifficulty);
				}
				else if (selectedMenuOption == 3)
				{
					//add previous option to stack
					AddMenuItemToStack(selectedMenuOption);
					
					//set our stage
					selectedStage = GlobalSettingsController.gameStage.starMine;
					
					//show select difficulty page
					ShowMenuPage(menuPage.selectDifficulty);
				}
				
				//set the global
				GlobalSettingsController.selectedStage = selectedStage;
				
				break;
			
			case menuPage.selectDifficulty:
			
				if (selectedMenuOption == 0)
				{
					//back, go back to select stage
					ShowMenuPage(menuPage.selectStage);
				}
				else if (selectedMenuOption == 1)
				{
					//add to our history
					AddMenuItemToStack(selectedMenuOption);
				
					//set our difficulty
					selectedDifficulty = GlobalSettingsController.gameDifficulty.easy;
					
					//launch game mode
					LaunchGameMode();
				}
				else if (selectedMenuOption == 2)
				{
					//add to our history
					AddMenuItemToStack(selectedMenuOption);
					
					//set our difficulty
					selectedDifficulty = GlobalSettingsController.gameDifficulty.medium;
					
					//launch game mode
					LaunchGameMode();
				}
				else if (selectedMenuOption == 3)
				{
					//add to our history
					AddMenuItemToStack(selectedMenuOption);
					
					//set our difficulty
					selectedDifficulty = GlobalSettingsController.gameDifficulty.hard;
					
					//launch game mode
					LaunchGameMode();
				}
				
				//set the global
				GlobalSettingsController.selectedDifficulty = selectedDifficulty;
				
				break;
			
			case menuPage.selectCampaign:
			
				if (selectedMenuOption == 0)
				{
					//back to select mode
					ShowMenuPage(menuPage.selectMode);
				}
				else if (selectedMenuOption == 1)
				{
					//begin campaign, launch game mode
					LaunchGameMode();
				}
			
				break;
			
			case menuPage.options:
			
				if (selectedMenuOption == 0)
				{
					//back to the title page
					ShowMenuPage(menuPage.title);
				}
				else if (selectedMenuOption == 1)
				{
					// Toggles the headset view without changing page, so the cursor and history
					// stay as they are.
					oculusController.GetComponent<OculusController>().toggleOculus();
				}
				else if (selectedMenuOption == 2)
				{
					//add to our history
					AddMenuItemToStack(selectedMenuOption);
					ShowMenuPage(menuPage.resetScores);
				}
                break;
			
			case menuPage.resetScores:
		
				//reset / clear scores
				if (selectedMenuOption == 0)
				{
					//back to the options page
					ShowMenuPage(menuPage.options);
				}
				else if (selectedMenuOption == 1)
				{
					// Same full PlayerPrefs wipe and reload as the z shortcut in Update.
					PlayerPrefs.DeleteAll();
					Application.LoadLevel("Title");
				}
                
				break;
		}
	}
	
	//menu option histories - manage a stack of menu histories so we can go back to various pages
	private void AddMenuItemToStack(int i)
	{
		//add our menu option to the top of the stack
        previousMenuOptions.Add(i);
	}
	
	//remove the last menu item, get the previous page and set it back to our selected menu item
	private void RemoveMenuItemFromStack()
	{
		// Guards against popping an empty history; the selection is then left unchanged.
		if (previousMenuOptions.Count > 0)
		{
			selectedMenuOption = previousMenuOptions[(previousMenuOptions.Count - 1)];
            previousMenuOptions.RemoveAt((previousMenuOptions.Count - 1));
		}
	}
	
	//launch the appropriate game mode
	private void LaunchGameMode()
	{
		// Every launch loads this one scene whatever mode, event, stage or difficulty was picked.
		Application.LoadLevel("Network Traveler");
	}
	
	//render the different menu pages, spawn different menu items depending on the current page
	private void ShowMenuPage(menuPage p)
	{
		//clear menu options for the current page
		ClearMenuOptions();
		
		//set the default selected position for the new page
		int defaultSelect = 0;
		
		switch(p)
		{
			case menuPage.title:
				Debug.Log("Show title");
			
				CreateMenuOption("Start");
				CreateMenuOption("Options");
				CreateMenuOption("Quit");
			
				defaultSelect = 0;
				break;
			
			case menuPage.selectMode:
			
				CreateMenuOption("Back");
				CreateMenuOption("Select Event");
				CreateMenuOption("Select Campaign");
				
				defaultSelect = 1;
				break;
			
			case menuPage.selectEvent:
				Debug.Log("Show select event");
			
				CreateMenuOption("Back");
				CreateMenuOption("Cannon");
				CreateMenuOption("Hang Glider");
				CreateMenuOption("High Dive");
				
				defaultSelect = 1;
				break;
			
			case menuPage.selectStage:
				Debug.Log("Show select stage");
			
				CreateMenuOption("Back");
				CreateMenuOption("Network Traveler");
				CreateMenuOption("Blackstrap Mountain");
				CreateMenuOption("StarMine CraftWar");
				
				defaultSelect = 1;
				break;
			
			case menuPage.selectDifficulty:
				Debug.Log("Show select difficulty");
			
				CreateMenuOption("Back");
				CreateMenuOption("Easy");
				CreateMenuOption("Medium");
				CreateMenuOption("Hard");
				
				defaultSelect = 1;
				break;
			
			case menuPage.selectCampaign:
				Debug.Log("Show select campaign");
			
				CreateMenuOption("Back");
				CreateMenuOption("Begin Campaign");
				
				defaultSelect = 1;
				break;
			
			case menuPage.options:
				Debug.Log("Show options");
			
				CreateMenuOption("Back");
			    CreateMenuOption("Toggle Oculus");
				CreateMenuOption("Reset Scores");
				
				defaultSelect = 1;
				
				break;
				
			case menuPage.resetScores:
				Debug.Log("Show options");
			
				CreateMenuOption("No");
				CreateMenuOption("Yes");
				
				defaultSelect = 0;
				
				break;
		}
		
		
		//set our page and selected option
		curPage = p;

        //if we're opening up a new page directly from the title (e.g clicking on a different top level menu option)
        //set the cursor position from our default selections
        //otherwise we're either coming back from a lower page, or moving a menu page forward, prioritise our menu history
		if (selectedMenuOption == 0)
		{
			//if we had a previous menu item in the stack, retrieve this value
			if (previousMenuOptions.Count > 0)
			{
                // The value is also assigned inside RemoveMenuItemFromStack; the pop must follow
                // so the stack shrinks by one per Back.
                selectedMenuOption = previousMenuOptions[(previousMenuOptions.Count - 1)];
                RemoveMenuItemFromStack();	//destry this menu item, we are going back up the hierarchy	
				
				//if the stack is now empty and we are not on the title, use the page's default selection
				if ((previousMenuOptions.Count == 0) && (p != menuPage.title))
				{
					selectedMenuOption = defaultSelect;
				}
			}
		}
		else
		{
			//use our default select settings to set our position
			selectedMenuOption = defaultSelect;
		}
		
		//set position of our seleted option
		SetMenuOption(selectedMenuOption);
	}
	
	private void ClearMenuOptions()
	{
		Debug.Log("Remove previous menu items");
		
		//find all menu options and destroy
		foreach (Transform go in menuItemAnchor.transform)
		{
			// Destroy takes effect at the end of the frame, so old items and their colliders still
			// exist while the new page is built in the same call.
			Destroy(go.gameObject);
		}
		
		//reset our count
		pageMenuItemCount = 0;
	}
	
	//render a menu item in the 3D scene world space, add it to our title container
	private void CreateMenuOption(string label)
	{
		Debug.Log("Create menu option " + pageMenuItemCount + " named " + label);
		
		//spawn the menu item
		TextMesh menuItem = (TextMesh)Instantiate(menuItemPrefab,menuItemAnchor.transform.position,menuItemAnchor.transform.rotation);
		
		//set the name
        menuItem.name = pageMenuItemCount.ToString();
		
		//add a collider to the 3D object
		menuItem.gameObject.AddComponent<BoxCollider>();
		
		//set the text label
		menuItem.text = label;
		
		//set the transform
		menuItem.transform.parent = menuItemAnchor.transform;
		menuItem.transform.Translate(Vector3.down * menuItemOffset * pageMenuItemCount);	
		
		//incr. count
		pageMenuItemCount++;
	}
}
