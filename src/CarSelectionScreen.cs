using UnityEngine;

public class CarSelectionScreen:UIScreen
{	
	EachCarProperty[] eachCarProperties;
	
	public TextMesh costOfCarText;
	
	public GameObject[] AllCars = new GameObject[12];
	
	public GameObject[] PrevNext = new GameObject[2];
	
	public static int IndexOfCar;
	
	public TextMesh carNameTextMesh;
	public string[] CarNames;
	
	
	GameObject previousCar;
	
	public GameObject DoneButton;
    public GameObject WeaponsButton;
    public GameObject UpgradeButton;
    public GameObject BuyCarButton;

    // To check whether car is bought or not. -1 if not bought, 1 if purchased.
    int[] isCarBoughtInt = new int[10];

    int costOfCurrentCar;
    void OnEnable ()
	{
		if(CarNames != null && CarNames.Length > 0)
		{
			SetCar();
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		CarNames = new string[]{"Havoc Mini 45","MechaBot 56","Accelero MX","Velocite Z","PhotonX 90", "Forest 67", "Heavy Metal 567", "Giant WheelZ 02", "Mass MT06", "City Truck C14", "Atom RT5", "Army Bash PE67"};
		
		eachCarProperties = new EachCarProperty[AllCars.Length];
		int counter = 0;

		// To set the cost of each car by GETTING FROM EachCarProperties instead of setting it in the prefab manually.
		foreach(GameObject each in AllCars)
		{
			eachCarProperties[counter] = each.GetComponent<EachCarProperty>();
			counter++;
		}

		// Called because, this function ( SetCar ) will Get components from the variable - eachCarProperties to assign cost value.
		// But, eachCarProperties is null if SetCar is called from OnEnable. To avoid this, it is called from here.
		Invoke("SetCar",1);
	}
	
	void Update ()
	{
		ButtonClickAnimation.ProcessInput(this);
	}
	
	void Action_GoBack ()
	{
		ScreenManager.Instance.GoBackFromGarage();

		// to save the last chosed car in Last Car key
		string nameOfCar = CarSelectionSwipe.Instance.CurrentCar.name;
		// Expects a car object name like "Car_3": the part after the first underscore is a 1-based
		// number, and it throws if there is no underscore or it is not an integer.
		int carIndex = int.Parse(nameOfCar.Split('_')[1]);
		carIndex-- ; // because it's index.

		MultiplayerLogic.currentPlayerCarData = new Cardata(carIndex,MultiplayerLogic.currentPlayerId);
		EncryptedPlayerPrefs.Prefs.SetString("LastCar",MultiplayerLogic.currentPlayerCarData.ToStringFormat());
		EncryptedPlayerPrefs.Prefs.Save();
	}
	
	void Action_Next ()
	{
		IndexOfCar++;
		
		// The index is capped at 10 cars even though AllCars and CarNames hold 12, so the last two
		// are never reachable from here.
		int maxLength = 10;
		
		IndexOfCar = IndexOfCar>(maxLength-1)? (maxLength-1) : IndexOfCar;
		
		SetCar();
	}
	
	void Action_Previous ()
	{
		IndexOfCar--;
		
		IndexOfCar = IndexOfCar<0? 0 : IndexOfCar;
		
		SetCar();
	}
	
	void Action_Upgrade ()
	{
		// Stores the camera offset in the car's local space before the car moves, so the camera
		// can follow the car to its new spot.
		Vector3 vec = ScreenManager.Instance.carSelectionSwipe.CurrentCar.InverseTransformPoint(
			Camera.main.transform.position);

		ScreenManager.Instance.SetScreen(ScreenManager.ScreenType.Upgrade);
		
		ScreenManager.Instance.carSelectionSwipe.CurrentCar.position = new Vector3(-6.565776f,0.8390088f,-24.54148f); 
		
		ScreenManager.Instance.carSelectionSwipe.CurrentCar.eulerAngles = new Vector3(0,0,0);
		
		Camera.main.transform.position = 
			ScreenManager.Instance.carSelectionSwipe.CurrentCar.TransformPoint(vec);
		Camera.main.transform.LookAt(ScreenManager.Instance.carSelectionSwipe.CurrentCar);
		
		// These fixed values overwrite the position and rotation just derived from the offset and
		// LookAt.
		Camera.main.transform.localPosition = new Vector3(8.786318f,2.459118f,-38.04879f);
		Camera.main.transform.localEulerAngles = new Vector3(12.32577f,205.6489f,0);
	}


	void Action_Weapons ()
	{
		Vector3 vec = ScreenManager.Instance.carSelectionSwipe.CurrentCar.InverseTransformPoint(
			Camera.main.transform.position);
		ScreenManager.Instance.SetScreen(ScreenManager.ScreenType.Weapons);
			
		ScreenManager.Instance.carSelectionSwipe.CurrentCar.position = new Vector3(32.06437f,0.9327521f,-24.11682f);
		
		ScreenManager.Instance.carSelectionSwipe.CurrentCar.eulerAngles = new Vector3(0,0,0);

		Camera.main.transform.position = 
			ScreenManager.Instance.carSelectionSwipe.CurrentCar.TransformPoint(vec);
		Camera.main.transform.LookAt(ScreenManager.Instance.carSelectionSwipe.CurrentCar);
		
		Camera.main.transform.Translate(Vector3.left*3, Space.World);
		
		Camera.main.transform.localPosition = new Vector3(44.41647f,2.552862f,-37.62413f);
		Camera.main.transform.localEulerAngles = new Vector3(12.32577f,205.6489f,0);
	}
	
	void SetCar ()
	{		
		if(previousCar)
		{
			previousCar.SetActive(false);
		}
		AllCars[IndexOfCar].SetActive(true);

        // Car 0 always counts as owned; any other car shows only the Buy button until it is
        // bought.
        if (IndexOfCar != 0 && !isCarBoughtFunction(IndexOfCar) )
        {
            DoneButton.SetActive(false);
            WeaponsButton.SetActive(false);
            UpgradeButton.SetActive(false);
            BuyCarButton.SetActive(true);
        }
        else
        {
            DoneButton.SetActive(true);
            WeaponsButton.SetActive(true);
            UpgradeButton.SetActive(true);
            BuyCarButton.SetActive(false);
        }

        previousCar = AllCars[IndexOfCar];
		
		carNameTextMesh.text = CarNames[IndexOfCar];


        // to get the cost of current car from current car properties
        costOfCarText.text = eachCarProperties[IndexOfCar].costOfCar.ToString() ;

        ScreenManager.Instance.carSelectionSwipe.CurrentCar = previousCar.transform;

        UIScreen.NextPrevious(IndexOfCar, 10, PrevNext[0], PrevNext[1]);
    }

    void Action_BuySelectedCar()
    {
        costOfCurrentCar = eachCarProperties[IndexOfCar].costOfCar;

        // Buying at exactly the full balance is allowed, leaving zero coins.
        if ((CoinsManager.Coins - costOfCurrentCar) < 0)
        {
            MyDialogBox.Instance.ShowSingle("Alert !!", "Sorry!!\nYou don't have enough <color=orange>coins</color>.",
                "Ok", this, string.Empty);
        }
        else
        {
            string textToShandShowInPopUp = "Are you sure you want to buy \n <color=orange>" + CarNames[IndexOfCar]
                + "</color> for <color=cyan>" + costOfCurrentCar + "</color> coins ?";

            // On Yes the dialog calls BuyCar by name, so that method name must not change.
            MyDialogBox.Instance.Show("Confirm !!",
                "Confirm purchase.\n" + textToShandShowInPopUp,
                "Yes", "Cancel", this, "BuyCar");
        }
    }

    void BuyCar()
        // This will be called when user presses YES , after "BuySelectedCar"
    {
        // Uses the cost cached when the dialog opened, so it depends on IndexOfCar not changing
        // while the dialog is up.
        CoinsManager.Coins -= costOfCurrentCar;
        CoinsManager.SaveCoins();
        CoinsManager.Instance.SetText();

        // to save the state of purchased car - bought or not in :

        string saveName = "HasCar_" + IndexOfCar;
        EncryptedPlayerPrefs.Prefs.SetInt(saveName, 1); // 1 saved for purchased, -1 for not.
        PlayerPrefs.Save();

        isCarBoughtInt[IndexOfCar] = 1;
        SetCar();
    }

    // to save the state of purchased car - bought or not in :
    bool isCarBoughtFunction(int _indexOfCar)
    {
        // 0 means not loaded yet; the stored value, 1 or -1, is read once and then kept in this
        // cache.
        if (isCarBoughtInt[_indexOfCar] == 0)
        {
            string saveName = "HasCar_" + _indexOfCar;
            int outInt;

            // A missing or unreadable key is written as -1 (not bought), so afterwards it can be
            // read back.
            if ( PlayerPrefs.HasKey(saveName) == false || 
                                EncryptedPlayerPrefs.Prefs.GetInt(saveName, out outInt)==false)
            {
                EncryptedPlayerPrefs.Prefs.SetInt(saveName, -1); // 1 saved for purchased, -1 for not.
                PlayerPrefs.Save();
                outInt = -1;
            }

            isCarBoughtInt [_indexOfCar] = outInt;
        }

        if ( isCarBoughtInt [_indexOfCar] == 1 )
            return true;
        else
            return false;
    
    }

}
