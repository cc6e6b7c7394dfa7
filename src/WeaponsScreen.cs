/*
 * Runs the weapon-fitting screen, where spare weapon units are dragged from two selection lists
 * onto slot markers around the current car, or tapped on the car to be removed. Update works as a
 * small state machine: while a dragged weapon exists it follows the pointer and resolves a drop;
 * while a placed weapon is selected it pulses until the remove sub-screen answers; otherwise taps
 * select placed weapons and other input goes to ButtonClickAnimation. Placed weapons live in the
 * shared static aquiredWeaponsData list, saved per car as '^'-terminated strings and rebuilt onto
 * car transforms by the static allocation helpers. Spare counts move between this list and
 * AllocateWeaponsOnStartOfAllCars.extraWeapons whenever a unit is taken, returned or bought.
 */
using UnityEngine;
using System.Collections.Generic;

	public class WeaponsScreen : UIScreen
    {
		public GameObject _quickHelp;
		void Action_GoQuickHelp()
		{
			_quickHelp.SetActive (true);
		}
		void Action_CloseQuickHelp()
		{
			_quickHelp.SetActive (false);
		}
		public Transform removeWeaponBtn;
		/// <summary>
		/// Screen-pixel area of the remove button, computed once in Start; a drag released inside
		/// it returns the unit to the spare inventory.
		/// </summary>
		Rect removeWeaponRect=new Rect ();
		bool removeWeaponBtnselected;
		[HideInInspector]
		public GameObject[] Markers = new GameObject[20];
		[HideInInspector]
		public WeaponPosMarkerColorManager[] MarkersPosColorMngr = new WeaponPosMarkerColorManager[20];
		public GameObject CancelAddWeapon_Other;
		public GameObject All_Guns;
		/// <summary>
		/// Reloads the current car's saved placements before the counters are drawn, so the screen
		/// shows that car's state each time it opens.
		/// </summary>
		void OnEnable()
		{
			LoadCurrentCarWeaponData ();
			SetWeaponCounterText();
			removeWeaponBtn.gameObject.SetActive (false);
		}
		void OnDisable()
		{
			primaryWpnSelcnLogic.MoveWeaponsShowTheyWouldBeNotVisible ();
			secondaryWpnSelcnLogic.MoveWeaponsShowTheyWouldBeNotVisible ();
		}
		/// <summary>
		/// Maps an object under an orthographic camera to a screen-pixel Rect centred on it.
		/// Camera-space position is scaled so the view spans -1..1, shifted to 0..1, then
		/// multiplied by the screen size. Example: orthoSize 5, aspect 1.5, pos.x 0 gives
		/// (0/7.5+1)/2 = 0.5, the middle of the screen width.
		/// </summary>
		public static Rect DecodeRect (Transform o, Camera AssignedCamera)
		{
			float orthoSize = AssignedCamera.orthographicSize;
			
			Vector3 pos = AssignedCamera.transform.InverseTransformPoint(o.transform.position);
			
			float aspect = AssignedCamera.aspect;
			
			Vector2 cnt = new Vector2((pos.x / ((orthoSize * aspect)) + 1f), pos.y / orthoSize + 1f) / 2f;
			
			cnt.x *= Screen.width;
			cnt.y *= Screen.height;
			MonoBehaviour.print("Scr : "+cnt.x+","+cnt.y);
			Vector3 scl = o.localScale;
			
			// Vertical view height is 2*orthoSize world units over Screen.height pixels, so both
			// scale axes convert with Screen.height; a localScale of 1 with orthoSize 5 gives a
			// tenth of the screen height.
			Vector2 wid = new Vector2(scl.x / (2f * orthoSize), scl.y / (2f * orthoSize));
			
			wid.x *= Screen.height;
			wid.y *= Screen.height;
			
			// The constructor treats cnt as the corner, so the centre is set again to put the
			// object's position in the middle of the Rect.
			return new Rect(cnt.x, cnt.y, wid.x, wid.y) { center = cnt };
		}
        void Start()
        {
			// PositionShift and minBoundsCheck depend on Screen.width and must be set before
			// Update first uses them.
			CalculateMinSizeCheck ();
			removeWeaponRect=DecodeRect(removeWeaponBtn,ButtonClickAnimation.uiCamera);
        }
		void Update()
		{
			bool isMouseUp=AIS.InputX.GetMouseButtonUp(0);
			if (weapon) 
			{
				if(isMouseUp)
				{
					MonoBehaviour.print("IsmouseUp :: "+isMouseUp);
				}
				if (AIS.InputX.GetMouseButton (0) || isMouseUp)
				{
					Vector2 Mpos=AIS.InputX.mousePosition;
					// The pointer is offset by PositionShift on both axes so the dragged weapon
					// sits up and to the right of the finger, then placed 5 units along the UI
					// camera's ray.
					Vector3 pos =  ButtonClickAnimation.uiCamera.ScreenPointToRay (Mpos + PositionShift * Vector2.one).GetPoint (5f);
					weapon.transform.position = pos;
					Vector2 pos2d=Mpos;
					// Hovering over the remove button highlights it once; releasing there puts the
					// unit back into the spare inventory and ends the drag without placing
					// anything.
					if(removeWeaponRect.Contains(pos2d))
					{
						if(! removeWeaponBtnselected)
						{
							removeWeaponBtnselected=true;
							removeWeaponBtn.SendMessage("SpecialColor");
						}
						if(isMouseUp)
						{
							removeWeaponBtn.SendMessage("NormalColor");
							removeWeaponBtn.gameObject.SetActive (false);
							if(isPrimary)
							{
								AllocateWeaponsOnStartOfAllCars.extraWeapons.AddWeapon(primaryWpnSelcnLogic.currentWpnCntrl.name);
							}
							else
							{
								AllocateWeaponsOnStartOfAllCars.extraWeapons.AddWeapon(secondaryWpnSelcnLogic.currentWpnCntrl.name);
							}
							Destroy (weapon);
							weapon = null;
							removeWeaponBtnselected=false;
							SetWeaponCounterText ();
							// Markers are parked far below the scene instead of being destroyed so
							// the next drag can reuse them.
							foreach (GameObject mk in Markers) {
								if (mk) {
									mk.transform.position = new Vector3 (0, -10000, 0);
								}
							}
							CancelAddWeapon_Other.SetActive(true);
							All_Guns.SetActive(true);
							return;
						}
					}
					else
					{
						if(removeWeaponBtnselected)
						{
							removeWeaponBtnselected=false;
							removeWeaponBtn.SendMessage("NormalColor");
						}
					}

					int i = 0;
					// i walks PossibleLocation and the marker arrays in step; closed slots keep
					// their color and cannot accept the drop.
					foreach (Vector3 loc in PossibleLocation) {
						Vector3 posOfLoc = Camera.main.WorldToScreenPoint (loc);
						if (MarkersPosColorMngr[i].isOpen) 
						{
							// The shifted pointer is compared with the slot's screen position, the
							// same offset used to place the dragged weapon.
							if (isIn2DBoundsOfWeapon (Mpos + PositionShift * Vector2.one, posOfLoc)) {
								MarkersPosColorMngr[i].SetSelected();
								if (isMouseUp) {
									// The dropped weapon is copied and the drag object destroyed;
									// removing the "(Clone)" suffix keeps the name usable for the
									// "-All_Guns/" lookups when the car is rebuilt.
									GameObject wepMakeinstance=Instantiate (weapon);
									wepMakeinstance.name=wepMakeinstance.name.Replace("(Clone)",string.Empty);
									wepMakeinstance.layer=9;
									if(isPrimary)
									{
										wepMakeinstance.transform.localScale=primaryWpnSelcnLogic.IdealScaleOfWeapon;
										
									}
									else
									{
										wepMakeinstance.transform.localScale=secondaryWpnSelcnLogic.IdealScaleOfWeapon;
									}
									
									wepMakeinstance.transform.eulerAngles = Vector3.zero;
									wepMakeinstance.transform.position = loc;
									wepMakeinstance.transform.parent = CarSelectionSwipe.Instance.CurrentCar;
									// The slot is stored in car-local coordinates so the placement
									// stays valid wherever the car is later positioned.
									aquiredWeaponsData.Add(new WeaponData(wepMakeinstance.name,CarSelectionSwipe.Instance.CurrentCar.InverseTransformPoint(loc)));
									Destroy (weapon);
									weapon = null;
									foreach (GameObject mk in Markers) {
										if (mk) {
											mk.transform.position = new Vector3 (0, -10000, 0);
										}
									}
									removeWeaponBtn.SendMessage("NormalColor");
									removeWeaponBtn.gameObject.SetActive (false);
									CancelAddWeapon_Other.SetActive(true);
									All_Guns.SetActive(true);
									SetWeaponCounterText();
									return;
								}
							} 
							else 
							{
								MarkersPosColorMngr[i].SetNormal();
							}
						}
						i++;
					}
				}
			}
			else if (selectedWeapon)
			{
				// PingPong over 0.2 makes the selected weapon's scale swing between 1 and 1.2
				// times its scale when selected, until cancel or remove.
				selectedWeapon.transform.localScale = RemoveWeapon_IdealScale*( Mathf.PingPong (Time.time, 0.2f) + 1);
			}
			else {
				if (isMouseUp) {
					Vector2 Mpos=AIS.InputX.mousePosition;
					int i=0;
					foreach(WeaponData dt in aquiredWeaponsData)
					{
						Vector3 pos=CarSelectionSwipe.Instance.CurrentCar.TransformPoint(dt.weaponLocalPosition);
						Vector3 pos2d = Camera.main.WorldToScreenPoint (pos);

						// Tap area grows with screen width, for example 50 pixels square on a
						// 1024-pixel-wide screen, centred on the weapon's projected position.
						float boxSize = 0.048828125f * Screen.width;
						checkingRect = new Rect (pos2d.x - (boxSize * 0.5f), pos2d.y - (boxSize * 0.5f), boxSize, boxSize);
						if(checkingRect.Contains(Mpos))
						{
							// The index is the weapon's position in aquiredWeaponsData, which
							// RemoveWeaponSubScreen_Remove later deletes; the list is not changed
							// while a weapon stays selected.
							selectedWeapon=AllocateWeaponsOnStartOfAllCars.GetWeaponAt(pos);
							selectedWeaponIndex=i;
							RemoveWeapon_IdealScale=selectedWeapon.transform.localScale;
							RemoveWeaponSubScreen.SetActive(true);
							RemoveWeapon_Other.SetActive(false);
							All_Guns.SetActive(false);
							return;
						}
						i++;
					}
				}
				ButtonClickAnimation.ProcessInput (this);
			}
		}
		public GameObject RemoveWeaponSubScreen;
		public GameObject RemoveWeapon_Other;
		Rect checkingRect;
		GameObject selectedWeapon;
		int selectedWeaponIndex;
		Vector3 RemoveWeapon_IdealScale;
		/// <summary>
		/// Restores the scale saved at selection, since the pulse in Update left it at an arbitrary
		/// point of its cycle.
		/// </summary>
		void RemoveWeaponSubScreen_Cancel()
		{
			selectedWeapon.transform.localScale = RemoveWeapon_IdealScale;
			selectedWeapon = null;
			RemoveWeaponSubScreen.SetActive (false);
			RemoveWeapon_Other.SetActive(true);
			All_Guns.SetActive(true);
		}
		/// <summary>
		/// Returns the unit to the spare inventory, then drops the placement; the counter refresh
		/// comes after the list change.
		/// </summary>
		void RemoveWeaponSubScreen_Remove()
		{
			AllocateWeaponsOnStartOfAllCars.extraWeapons.AddWeapon(aquiredWeaponsData [selectedWeaponIndex].weaponName);
			Destroy (selectedWeapon);
			selectedWeapon = null;
			aquiredWeaponsData.RemoveAt (selectedWeaponIndex);
			RemoveWeaponSubScreen.SetActive(false);
			SetWeaponCounterText();
			RemoveWeapon_Other.SetActive(true);
			All_Guns.SetActive(true);
		}

		float minBoundsCheck;
		float PositionShift;
		/// <summary>
		/// Both values scale with screen width; at 1812 pixels minBoundsCheck is 40. PositionShift
		/// uses integer division, so at 1280 pixels it is 141 rather than 141.28.
		/// </summary>
		void CalculateMinSizeCheck()
		{
			minBoundsCheck = 20*Screen.width/906f;
			PositionShift = 100*Screen.width/906;

		}
		/// <summary>
		/// Inclusive square of side minBoundsCheck around chekPos; z is ignored, so only the screen
		/// position counts.
		/// </summary>
		bool isIn2DBoundsOfWeapon(Vector3 pos,Vector3 chekPos)
		{
			if (pos.x <= (chekPos.x + (minBoundsCheck * 0.5)) && pos.x >= (chekPos.x - (minBoundsCheck * 0.5))
			    && pos.y <= (chekPos.y + (minBoundsCheck * 0.5)) && pos.y >= (chekPos.y - (minBoundsCheck * 0.5))) 
			{

				return true;
			}
			return false;
		}


        public WeaponsSelectionLogic primaryWpnSelcnLogic;
		public TextMesh[] primarySecondaryExtraWeapon = new TextMesh[2];
		GameObject weapon;
		/// <summary>
		/// Shared by the static save and load helpers; always holds the placements of the car last
		/// loaded.
		/// </summary>
		public static List<WeaponData> aquiredWeaponsData = new List<WeaponData>();
		Vector3[] PossibleLocation;
		public GameObject MarkerPrefab;
		bool isPrimary;
		Bounds boundsOfCurrent;
		public Bounds[] boundsOfExisting;
		public WeaponsSelectionLogic secondaryWpnSelcnLogic;


		/// <summary>
		/// Rebuilds saved placements onto a car by copying each named template under "-All_Guns"
		/// and setting its car-local position; a null input returns null.
		/// </summary>
		public static WeaponController[] GetAndAllocateMyWeaponsFromWeaponData(WeaponData[] w,Transform carTransform)
		{
			List<WeaponController> wpnControler = new List<WeaponController> ();
			if (w == null) {
				return null;
			}
			foreach (WeaponData currentWpn in w) {
				GameObject wpn = (GameObject)MonoBehaviour.Instantiate (GameObject.Find ("-All_Guns/" + currentWpn.weaponName));
				// Scale is set before parenting because assigning parent keeps world scale, so
				// each weapon keeps world scale one on a scaled car.
				wpn.transform.localScale = Vector3.one;
				wpn.transform.parent = carTransform;
				
				wpn.transform.localPosition = currentWpn.weaponLocalPosition;
				wpn.transform.localEulerAngles = Vector3.zero;
				wpnControler.Add (wpn.GetComponent<WeaponController> ());
			}

			WeaponController[] wp_R = wpnControler.ToArray ();
			wpnControler.Clear ();
			wpnControler = null;

			return wp_R;

		}
		/// <summary>
		/// Picks one random primary and one random secondary weapon, filling the slots that weapon
		/// defines for the given car index.
		/// </summary>
		public static WeaponData[] GetRandomWeaponsForCarIndex(int index)
		{
			List<WeaponData> wpnControler = new List<WeaponData> ();

			GameObject wpn = GameObject.Find ("-All_Guns/" + AllWeaponsName.listOfPrimaryWeaponsName [Random.Range (0, AllWeaponsName.listOfPrimaryWeaponsName.Length)]);
				WeaponController wpnCnt=wpn.GetComponent<WeaponController>();
				WeaponPositionData wpData=wpnCnt.weaponPosData[index];
				for (int i=0; i<wpData.ListOfPoints.Length;i++) 
				{
				// The first two slots are always filled; each further slot is kept only with a 1
				// in 20 chance, and the first miss stops the loop.
				if(i>=2 && Random.Range(0,20) != 0)
				{
					break;
				}
					
					WeaponData currentWpn=new WeaponData(wpn.name,wpData.ListOfPoints[i]) ;

					wpnControler.Add (currentWpn);
				}

			 // The secondary index is drawn from 1 to Length-1, so entry 0 is never picked; with
			 // four names, Range(0,3)+1 gives 1, 2 or 3.
			 wpn = GameObject.Find ("-All_Guns/" + AllWeaponsName.listOfSecondaryWeaponsName [Random.Range (0, AllWeaponsName.listOfSecondaryWeaponsName.Length-1) +1 ]);
			 wpnCnt=wpn.GetComponent<WeaponController>();
			 wpData=wpnCnt.weaponPosData[index];
			for (int i=0; i<wpData.ListOfPoints.Length;i++) 
			{
				if(i>=2 && Random.Range(0,20) != 0)
				{
					break;
				}

				WeaponData currentWpn=new WeaponData(wpn.name,wpData.ListOfPoints[i]) ;
				
				wpnControler.Add (currentWpn);
			}

			WeaponData[] wp_RD = wpnControler.ToArray ();
			wpnControler.Clear ();
			return  wp_RD;
		}


		/// <summary>
		/// Uses every primary and every secondary weapon; four slots each are always filled, and
		/// further slots continue with a 1 in 3 chance for primaries and 1 in 20 for secondaries.
		/// </summary>
		public static WeaponData[] GetRandomWeaponsForCarIndexForBoss(int index)
		{
			List<WeaponData> wpnControler = new List<WeaponData> ();

			for (int j=0; j<AllWeaponsName.listOfPrimaryWeaponsName.Length; j++) {
				GameObject wpn = GameObject.Find ("-All_Guns/" + AllWeaponsName.listOfPrimaryWeaponsName [j]);
				WeaponController wpnCnt = wpn.GetComponent<WeaponController> ();
				WeaponPositionData wpData = wpnCnt.weaponPosData [index];
				for (int i=0; i<wpData.ListOfPoints.Length; i++) {
					if (i >= 4 && Random.Range (0, 3) != 0) {
						break;
					}
					
					WeaponData currentWpn = new WeaponData (wpn.name, wpData.ListOfPoints [i]);
					
					wpnControler.Add (currentWpn);
				}
			}
			
			for (int j=0; j<AllWeaponsName.listOfSecondaryWeaponsName.Length; j++) {
				GameObject wpn = GameObject.Find ("-All_Guns/" + AllWeaponsName.listOfSecondaryWeaponsName [j]);
				WeaponController wpnCnt = wpn.GetComponent<WeaponController> ();
				WeaponPositionData wpData = wpnCnt.weaponPosData [index];
				for (int i=0; i<wpData.ListOfPoints.Length; i++) {
					if (i >= 4 && Random.Range (0, 20) != 0) {
						
						break;
					}
					
					WeaponData currentWpn = new WeaponData (wpn.name, wpData.ListOfPoints [i]);
					
					wpnControler.Add (currentWpn);
				}
			}

			WeaponData[] wp_RD = wpnControler.ToArray ();
			wpnControler.Clear ();
			return  wp_RD;
		}
		/// <summary>
		/// Same rebuild as GetAndAllocateMyWeaponsFromWeaponData, but reads the placements saved
		/// under the car transform's name; returns null when nothing valid is stored.
		/// </summary>
		public static WeaponController[] GetAndAllocateMyWeapons(Transform carTransform)
		{
			WeaponData[]  w=GetWeaponsDataOfCarName (carTransform.name);
			List<WeaponController> wpnControler = new List<WeaponController> ();
			if (w == null) {
				return null;
			}
			foreach (WeaponData currentWpn in w) {
				MonoBehaviour.print(":: "+currentWpn.weaponName);
				GameObject wpn = (GameObject)MonoBehaviour.Instantiate (GameObject.Find ("-All_Guns/" + currentWpn.weaponName));
				wpn.transform.localScale = Vector3.one;
				wpn.transform.parent = carTransform;
				
				wpn.transform.localPosition = currentWpn.weaponLocalPosition;
				wpn.transform.localEulerAngles = Vector3.zero;
				wpnControler.Add (wpn.GetComponent<WeaponController> ());
			}
			
			WeaponController[] wp_R = wpnControler.ToArray ();
			wpnControler.Clear ();
			wpnControler = null;
			
			return wp_R;
		}


        /// <summary>
        /// Each placement is written with a trailing '^', under a key made of the car's name and
        /// "_AquiredWeapons", which GetWeaponsData splits apart again.
        /// </summary>
        public static void SaveWeaponsData()
        {
			string SData = string.Empty;
            foreach (WeaponData wData in aquiredWeaponsData)
			{
				SData += wData.ObjectToString()+"^";
            }
			EncryptedPlayerPrefs.Prefs.SetString(CarSelectionSwipe.Instance.CurrentCar.name + "_AquiredWeapons", SData);
			PlayerPrefs.Save ();
        }


		/// <summary>
		/// AI cars use a one-based key, so carIndex 0 is stored as "AICar_1_AquiredWeapons"; a null
		/// array leaves any saved value untouched.
		/// </summary>
		public static void SaveWeaponsDataForCarWithWeaponsData(WeaponData[] wpnData_ar,int carIndex)
		{
			string SData = string.Empty;
			if (wpnData_ar == null) {
				return;
			}
			foreach (WeaponData wData in wpnData_ar)
			{
				SData += wData.ObjectToString()+"^";
			}
			EncryptedPlayerPrefs.Prefs.SetString("AICar_"+(carIndex +1) + "_AquiredWeapons", SData);
			PlayerPrefs.Save ();
		}

		/// <summary>
		/// The list is cleared first, so with no car or no readable entry it ends empty rather than
		/// keeping the previous car's weapons.
		/// </summary>
		public static void LoadCurrentCarWeaponData()
		{
			aquiredWeaponsData.Clear ();
			if (!CarSelectionSwipe.Instance|| !CarSelectionSwipe.Instance.CurrentCar) {
				return;
			}
			string data=string.Empty;

			if (! EncryptedPlayerPrefs.Prefs.GetString (CarSelectionSwipe.Instance.CurrentCar.name + "_AquiredWeapons", out data)) {
				PlayerPrefs.DeleteKey(CarSelectionSwipe.Instance.CurrentCar.name + "_AquiredWeapons");
				return;
			}
			aquiredWeaponsData.AddRange (GetWeaponsData (data));
		}
		public static WeaponData[] GetWeaponsDataOfCarName(string _name)
		{
			string data=string.Empty;
			// Data counts only if the encrypted read succeeds and the plain key exists; otherwise
			// the key is deleted and null is returned.
			if ( ! EncryptedPlayerPrefs.Prefs.GetString (_name + "_AquiredWeapons", out data) || ! PlayerPrefs.HasKey(_name + "_AquiredWeapons")) {
				PlayerPrefs.DeleteKey(_name + "_AquiredWeapons");
				return null;
			}
			return GetWeaponsData (data);
		}
		/// <summary>
		/// The last split piece is skipped because every entry ends with '^': "a^b^" splits into
		/// three pieces and yields two entries, and an empty string yields none.
		/// </summary>
		public static WeaponData[] GetWeaponsData(string data)
		{
			List<WeaponData> wpnD = new List<WeaponData> ();
			string[] Weapons = data.Split ('^');
			for (int i = 0; i < Weapons.Length-1; i ++) {
				wpnD.Add( WeaponData.StringToObject(Weapons[i]));
			}

			WeaponData[] wData_ar = wpnD.ToArray ();
			wpnD.Clear ();
			return wData_ar;
		}

		void Action_GoBack()
		{
			Vector3 CamPos=ScreenManager.Instance.carSelectionSwipe.CurrentCar.InverseTransformPoint(Camera.main.transform.position);
			ScreenManager.Instance.SetScreen (ScreenManager.ScreenType.CarSelection);
			ScreenManager.Instance.carSelectionSwipe.CurrentCar.position= new Vector3(-8.683902f, 0.9327521f, 22.8024f);
			ScreenManager.Instance.carSelectionSwipe.CurrentCar.eulerAngles=new Vector3(0,180,0);
			Camera.main.transform.localPosition=new Vector3(-4.461765f, 2.552862f, -13.88415f);
			Camera.main.transform.localEulerAngles=new Vector3(15.50757f, 23.20477f, 0.0f);
			SaveWeaponsData ();
		}

		void Action_PrimaryGroupNext()
		{
			primaryWpnSelcnLogic.Increment ();
			SetWeaponCounterText();
		}
		void Action_PrimaryGroupPrev()
		{
			primaryWpnSelcnLogic.Decrement ();
			SetWeaponCounterText();
		}
		/// <summary>
		/// Starts a drag only when a spare unit of the shown primary weapon can be taken from the
		/// inventory, so each dragged weapon already counts as used.
		/// </summary>
		void Action_PrimaryGroup()
		{
			removeWeaponBtnselected=false;
			if (AllocateWeaponsOnStartOfAllCars.extraWeapons.RemoveWeapon (primaryWpnSelcnLogic.currentWpnCntrl.name)) 
			{
				SetWeaponCounterText();
				removeWeaponBtn.gameObject.SetActive(true );
				isPrimary=true;
				weapon = (GameObject)Instantiate (primaryWpnSelcnLogic.CurrentWeaponLink); 
				weapon.transform.eulerAngles = Vector3.up * 90;
				// The dragged weapon first appears at a quarter of the screen width and half its
				// height, 5 units along the UI camera ray.
				Vector3 pos =  ButtonClickAnimation.uiCamera.ScreenPointToRay (new Vector2(Screen.width*0.25f,Screen.height*0.5f)).GetPoint (5f);
				weapon.transform.position = pos;
				PossibleLocation = null;
				Vector3[] pLoc = primaryWpnSelcnLogic.currentWpnCntrl.weaponPosData [CarSelectionScreen.IndexOfCar].ListOfPoints;
				WeaponData[] wpnData_ar = aquiredWeaponsData.ToArray ();
				boundsOfCurrent=primaryWpnSelcnLogic.currentWpnCntrl.GetFinalBounds();

				bool WpnExist=false;
				if (wpnData_ar == null) {
					boundsOfExisting=null;
					WpnExist=false;
				} else {
					boundsOfExisting=new Bounds[wpnData_ar.Length];
					for(int i=0;i<boundsOfExisting.Length;i++)
					{
						// Existing weapons are represented by their stored bounds re-centred at
						// their world positions on the car.
						boundsOfExisting[i]=AllocateWeaponsOnStartOfAllCars.boundOfAllWeapons[wpnData_ar[i].weaponName];
						boundsOfExisting[i].center=CarSelectionSwipe.Instance.CurrentCar.TransformPoint(wpnData_ar[i].weaponLocalPosition);
						WpnExist=true;
					}

				}
				wpnData_ar = null;
 
				// A slot's marker is opened, then closed if the new weapon's bounds centred on
				// that slot touch any existing weapon's bounds.
				PossibleLocation = new Vector3[pLoc.Length];
				for (int w=0; w< PossibleLocation.Length; w++) 
				{
					PossibleLocation[w] = CarSelectionSwipe.Instance.CurrentCar.TransformPoint (pLoc [w]);
					if(! Markers[w])
					{
					Markers[w] = (GameObject)Instantiate (MarkerPrefab);
					MarkersPosColorMngr[w]=Markers[w].GetComponent<WeaponPosMarkerColorManager>();
					}
					Markers[w].transform.position = PossibleLocation[w];
					MarkersPosColorMngr[w].isOpen=true;

					if(WpnExist)
					{
						foreach (Bounds b in boundsOfExisting) 
						{
							boundsOfCurrent.center=PossibleLocation[w];
							if (boundsOfCurrent.Intersects (b)) {

								MarkersPosColorMngr[w].isOpen=false;

							}
							
						}
					}
				}
				pLoc = null;

				CancelAddWeapon_Other.SetActive(false);
				All_Guns.SetActive(false);

			}
		}


		/// <summary>
		/// Mirrors Action_PrimaryGroup for the secondary list, so changes to one usually belong in
		/// both.
		/// </summary>
		void Action_SecondaryGroup()
		{
			removeWeaponBtnselected=false;
			if (AllocateWeaponsOnStartOfAllCars.extraWeapons.RemoveWeapon (secondaryWpnSelcnLogic.currentWpnCntrl.name)) 
			{
				removeWeaponBtn.gameObject.SetActive(true );
				SetWeaponCounterText();
				isPrimary=false;
				weapon = (GameObject)Instantiate (secondaryWpnSelcnLogic.CurrentWeaponLink); 
				weapon.transform.eulerAngles = Vector3.up * 90;
				Vector3 pos =  ButtonClickAnimation.uiCamera.ScreenPointToRay (new Vector2(Screen.width*0.25f,Screen.height*0.5f)).GetPoint (5f);
				weapon.transform.position = pos;
				
				PossibleLocation = null;
				Vector3[] pLoc =secondaryWpnSelcnLogic.currentWpnCntrl.weaponPosData [CarSelectionScreen.IndexOfCar].ListOfPoints;
				WeaponData[] wpnData_ar = aquiredWeaponsData.ToArray ();
				boundsOfCurrent=secondaryWpnSelcnLogic.currentWpnCntrl.GetFinalBounds();
				
				bool WpnExist=false;
				if (wpnData_ar == null) {
					boundsOfExisting=null;
					WpnExist=false;
				} else {
					boundsOfExisting=new Bounds[wpnData_ar.Length];
					for(int i=0;i<boundsOfExisting.Length;i++)
					{
						boundsOfExisting[i]=AllocateWeaponsOnStartOfAllCars.boundOfAllWeapons[wpnData_ar[i].weaponName];
						boundsOfExisting[i].center=CarSelectionSwipe.Instance.CurrentCar.TransformPoint(wpnData_ar[i].weaponLocalPosition);
						WpnExist=true;
					}
					
				}
				wpnData_ar = null;
				
				PossibleLocation = new Vector3[pLoc.Length];
				for (int w=0; w< PossibleLocation.Length; w++) 
				{
					PossibleLocation[w] = CarSelectionSwipe.Instance.CurrentCar.TransformPoint (pLoc [w]);
					if(! Markers[w])
					{
						Markers[w] = (GameObject)Instantiate (MarkerPrefab);
						MarkersPosColorMngr[w]=Markers[w].GetComponent<WeaponPosMarkerColorManager>();
					}
					Markers[w].transform.position = PossibleLocation[w];
					MarkersPosColorMngr[w].isOpen=true;
					
					if(WpnExist)
					{
						foreach (Bounds b in boundsOfExisting) 
						{
							boundsOfCurrent.center=PossibleLocation[w];
							if (boundsOfCurrent.Intersects (b)) {
								
								MarkersPosColorMngr[w].isOpen=false;
								
							}
							
						}
					}
				}
				pLoc = null;
				CancelAddWeapon_Other.SetActive(false);
				All_Guns.SetActive(false);
			}
		}

		void Action_Buyprimary()
		{
			// Coins are checked before asking; the confirm button is set to run Actual_Buyprimary
			// below.
			if (CoinsManager.Coins - primaryWpnSelcnLogic.currentWpnCntrl.Cost < 0) {
				MyDialogBox.Instance.ShowSingle (
					"Alert !!", "Sorry!!\nYou don't have enough <color=orange>coins</color>."
					, "Ok", this, string.Empty);
				return;
			}
			string message = "Are you sure you want to buy \n one unit of <color=orange>" + primaryWpnSelcnLogic.currentWpnCntrl.myProperties.Name + "</color> for <color=cyan>"+ primaryWpnSelcnLogic.currentWpnCntrl.Cost+ "</color> coins ?";
			
			MyDialogBox.Instance.Show ("Confirm !!", "Confirm purchase.\n" + message, "Yes", "Cancel", 
			                           this, "Actual_Buyprimary");
		}
		void Actual_Buyprimary()
		{
			// Coins are checked again on confirm and the purchase is dropped if they no longer
			// cover the cost.
			if (CoinsManager.Coins - primaryWpnSelcnLogic.currentWpnCntrl.Cost >= 0) {
				CoinsManager.Coins -= primaryWpnSelcnLogic.currentWpnCntrl.Cost;
				CoinsManager.SaveCoins ();
			}
			else
			{
				return;
			}
			AllocateWeaponsOnStartOfAllCars.extraWeapons.AddWeapon(primaryWpnSelcnLogic.currentWpnCntrl.name);
			SetWeaponCounterText();
			CoinsManager.Instance.SetText ();
		}
		/// <summary>
		/// Entry 0 shows spare units of the shown primary weapon and entry 1 those of the shown
		/// secondary.
		/// </summary>
		void SetWeaponCounterText()
		{
			primarySecondaryExtraWeapon [0].text = AllocateWeaponsOnStartOfAllCars.extraWeapons.GetNumberOfExtra (primaryWpnSelcnLogic.currentWpnCntrl.name)+" Unit(s)";
			primarySecondaryExtraWeapon [1].text = AllocateWeaponsOnStartOfAllCars.extraWeapons.GetNumberOfExtra (secondaryWpnSelcnLogic.currentWpnCntrl.name)+" Unit(s)";
		}

		void Action_Buysecondary()
		{
			if (CoinsManager.Coins - secondaryWpnSelcnLogic.currentWpnCntrl.Cost < 0) {
				MyDialogBox.Instance.ShowSingle (
					"Alert !!", "Sorry!!\nYou don't have enough <color=orange>coins</color>."
					, "Ok", this, string.Empty);
				return;
			}
			string message = "Are you sure you want to buy \n one unit of <color=orange>" + secondaryWpnSelcnLogic.currentWpnCntrl.myProperties.Name + "</color> for <color=cyan>"+ secondaryWpnSelcnLogic.currentWpnCntrl.Cost+ "</color> coins ?";
			
			MyDialogBox.Instance.Show ("Confirm !!", "Confirm purchase.\n" + message, "Yes", "Cancel", 
			                           this, "Actual_Buysecondary");
		}
		void Actual_Buysecondary()
		{
			// Same recheck as Actual_Buyprimary, for the secondary weapon.
			if (CoinsManager.Coins - secondaryWpnSelcnLogic.currentWpnCntrl.Cost >= 0) {
				CoinsManager.Coins -= secondaryWpnSelcnLogic.currentWpnCntrl.Cost;
				CoinsManager.SaveCoins ();
			}
			else
			{
				return;
			}

			AllocateWeaponsOnStartOfAllCars.extraWeapons.AddWeapon(secondaryWpnSelcnLogic.currentWpnCntrl.name);
			SetWeaponCounterText();
			CoinsManager.Instance.SetText ();
		}
		void Action_SecondaryGroupNext()
		{
			secondaryWpnSelcnLogic.Increment ();
			SetWeaponCounterText();
		}
		void Action_SecondaryGroupPrev()
		{
			secondaryWpnSelcnLogic.Decrement ();
			SetWeaponCounterText();
		}
    }
