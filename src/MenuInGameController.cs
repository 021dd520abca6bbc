/*
 * Drives the in-game pause menu that GameModeController spawns under the view controller. Each
 * page is rebuilt as TextMesh rows beneath an anchor, menuItemOffset apart, with a cursor moved to
 * the selected row. Up and Down move the selection with wrap-around, and Fire acts on the selected
 * index for the current page. Menu Toggle closes the menu and re-enables gameplay. A small list of
 * earlier selections lets leaving the Retire page put the cursor back on "Retire".
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuInGameController : MonoBehaviour {
    public enum menuPage {pause, options, retire};
    
    public GameObject menuCursor;

    public TextMesh menuItemPrefab;
    public GameObject menuItemAnchor;

    public MenuInGameController.menuPage initialMenuPage;
    private menuPage curPage;

    private int selectedMenuOption;
    private int pageMenuItemCount;

    public float menuItemOffset = 5.0f;

    /// <summary>
    /// Used as a stack of selection indices. An index is pushed only when the pause page opens the
    /// retire page, and popped when ShowMenuPage later runs with selection 0.
    /// </summary>
    private List<int> previousMenuOptions;

    private GameObject gameController;
    private GameObject viewController;

    public Vector3 menuDistFromCamera = new Vector3(0.0f, 0.0f, 75.0f);

    void Awake () {
        previousMenuOptions = new List<int>();
        // Both objects are looked up by exact scene name and are null if no object has that name.
        gameController = GameObject.Find("_Game Controller");
        viewController = GameObject.Find("View Controller");
	}

	void Start () {
        ShowMenuPage(initialMenuPage);
	}

	/// <summary>
	/// The else-if chain handles at most one button per frame, with priority Up, Down, Fire, then
	/// Menu Toggle.
	/// </summary>
	void Update () {
        if (Input.GetButtonDown("Direction Up")) {
            SetMenuOption(selectedMenuOption-1);
        } else if (Input.GetButtonDown("Direction Down")) {
            SetMenuOption( (selectedMenuOption+1) );
        }else if (Input.GetButtonDown("Fire")) {
            SelectMenuOption();
        } else if (Input.GetButtonDown("Menu Toggle")) {
            CloseMenu();
        } else {
            
            
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            
            RaycastHit hit;
            
            if (Physics.Raycast(ray, out hit)) {
                GameObject g = hit.collider.gameObject;
            }
            
        }
        
    }

    public void MoveMenuToOffset () {
        // Translate works in local space by default. After the zeroed parenting, this moves the
        // menu 75 units along the camera's forward axis.
        transform.Translate(menuDistFromCamera);
    }

    /// <summary>
    /// Wraps around the page. With 3 rows, -1 becomes 2 and 3 becomes 0. The cursor height is the
    /// anchor's y minus offset × index, so with offset 5 row 2 is 10 units below the anchor.
    /// </summary>
    void SetMenuOption(int i) {
        selectedMenuOption = i;

        if (selectedMenuOption < 0) {
            selectedMenuOption = pageMenuItemCount - 1;
        }

        if (selectedMenuOption > pageMenuItemCount - 1) {
            selectedMenuOption = 0;
        }

        menuCursor.transform.position = new Vector3(menuCursor.transform.position.x, menuItemAnchor.transform.position.y - (menuItemOffset * selectedMenuOption), menuCursor.transform.position.z);
    }

    void SelectMenuOption() {
        switch (curPage) {
            // The case numbers are row indices in the order ShowMenuPage creates them. Reordering
            // labels there requires the same change here.
            case menuPage.pause : switch (selectedMenuOption) {
                                        case 0 : ShowMenuPage(menuPage.options);
                                                break;
                                        // Pushes the "Retire" index 1 so that choosing "No" on the
                                        // retire page returns the cursor to "Retire".
                                        case 1 : AddMenuItemToStack(selectedMenuOption);
                                                    ShowMenuPage(menuPage.retire);
                                                break;
                                        case 2 : CloseMenu();
                                                break;
                                        }
                                break;

            case menuPage.options : switch (selectedMenuOption) {
                                        case 0 : ShowMenuPage(menuPage.pause);
                                                break;
                                        // Toggles the Oculus view on the camera rig's
                                        // OculusController. The menu stays on the options page.
                                        case 1 : viewController.GetComponent<OculusController>().toggleOculus();
                                                break;
                                    }
                                    break;

            case menuPage.retire : switch (selectedMenuOption) {
                                        case 0 : ShowMenuPage(menuPage.pause);
                                            break;
                                        case 1 : Application.LoadLevel("Title");
                                            break;
            }
                                    break;
        }
    }

    void AddMenuItemToStack(int i) {
        previousMenuOptions.Add(i);
    }

    void RemoveMenuItemFromStack() {
        // Does nothing when the stack is empty, leaving the current selection as it is.
        if (previousMenuOptions.Count > 0) {
            selectedMenuOption = previousMenuOptions[previousMenuOptions.Count-1];
            previousMenuOptions.RemoveAt(previousMenuOptions.Count-1);
        }
    }

    /// <summary>
    /// Rebuilds the rows and then chooses the starting row. Pause to Retire: selection 1 is not 0,
    /// so the default 0 ("No") is used. Choosing "No" on Retire: selection 0 with index 1 on the
    /// stack, so the stack is popped and "Retire" is selected. Pause to Options: selection 0 with
    /// an empty stack, so the default 1 ("Toggle Oculus") is used.
    /// </summary>
    void ShowMenuPage(menuPage p) {
        ClearMenuOptions();

        int defaultMenuOption = 0;

        switch (p) {
            case menuPage.pause : 
                                CreateMenuOption("Options");
                                CreateMenuOption("Retire");
                                CreateMenuOption("Close Menu");
                                defaultMenuOption = 0;
                                break;
            case menuPage.options :
                                CreateMenuOption("Back");
                                CreateMenuOption ("Toggle Oculus");
                                defaultMenuOption = 1;
                                break;
            case menuPage.retire :
                                CreateMenuOption("No");
                                CreateMenuOption("Yes");
                                defaultMenuOption = 0;
                                break;
        }

        curPage = p;

        if (selectedMenuOption == 0) {
            if (previousMenuOptions.Count > 0) {
                // RemoveMenuItemFromStack assigns the same top value again before popping, so the
                // net effect is a single pop.
                selectedMenuOption = previousMenuOptions[previousMenuOptions.Count-1];
                RemoveMenuItemFromStack();
            } else {
                selectedMenuOption = defaultMenuOption;
            }
        } else {
            selectedMenuOption = defaultMenuOption;
        }
        SetMenuOption(selectedMenuOption);
    }

    void ClearMenuOptions() {
        foreach (Transform t in menuItemAnchor.transform) {
            Destroy(t.gameObject);
        }
        // Resets the row counter so the next page's rows start at index 0 directly under the
        // anchor. The destroyed rows disappear at the end of the frame.
        pageMenuItemCount = 0;
    }

    void CreateMenuOption(string label) {
        TextMesh newMenuItem;

        newMenuItem = (TextMesh)Instantiate(menuItemPrefab, menuItemAnchor.transform.position, menuItemAnchor.transform.rotation);
        // Each row is named after its index, starting at "0".
        newMenuItem.name = pageMenuItemCount.ToString();

        // The collider lets a physics raycast hit the row.
        newMenuItem.gameObject.AddComponent<BoxCollider>();
        newMenuItem.text = label;
        newMenuItem.transform.parent = menuItemAnchor.transform;
        // After parenting, the translation is in the row's own space. Row n sits n ×
        // menuItemOffset below the anchor, matching the cursor spacing in SetMenuOption.
        newMenuItem.transform.Translate(Vector3.down * menuItemOffset * pageMenuItemCount);

        pageMenuItemCount++;
    }

    void CloseMenu() {
        // Re-enabling gameplay also restores Time.timeScale to 1 before the menu object is
        // destroyed.
        gameController.GetComponent<GameModeController>().SetGamePlayEnabled(true);
        Destroy(this.gameObject);
    }
}
