/*
 * Persists the player's progress as one XML file in Unity's persistent data folder and restores it
 * on start. Start finds the audio, game, player and inventory components, takes a snapshot of the
 * scene's starting values into os, and calls load only for a returning player. save copies the
 * live values into the UserData struct, serializes it with XmlSerializer and overwrites the file.
 * load reads and deserializes the file, then writes every value back onto the same components.
 * loadOriginalStats resets those components from the snapshot without touching the file, and
 * OnApplicationQuit calls save.
 */
using UnityEngine;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO; 
using System;
using System.Collections.Generic;


/// <summary>
/// Root object that XmlSerializer reads and writes; the saved values sit in the nested DemoData
/// struct held by _iUser, so the XML nests them under an _iUser element.
/// </summary>
public class UserData {

	public struct DemoData{

		public float soundLevel;
		public float musicLevel;
		public float souls;
		public float xp;
		public float atk;
		public float def;
		public float crit;
		public float xpRate;
		public float soulsRate;
		public float magnetPower;
		public float soulsMax;
		public float hpMax;
		public float xpMax;
		public float xpLevel;
		public int chestLevel;
		public int selectedLevel;
		public List<Item> inventoryItems;
		public List<BattleUpgrade> battleUpgrades;
		public List<ResourceUpgrade> resourceUpgrades;
		public List<String> missionsUnlocked;
		public Item weaponSlot;
		public Item armorSlot;
		public Item necklaceSlot;
		public Item potionSlot;
		public bool hasWeapon;
		public bool hasArmor;
		public bool hasNecklace;
		public bool hasPotion;


	};

	/// <summary>
	/// A struct field rather than a property, so save and load can assign its members in place
	/// through myData._iUser.
	/// </summary>
	public DemoData _iUser;

}
/// <summary>
/// In-memory snapshot of starting values that is never written to disk; it has no mission list, and
/// saveOriginalStats leaves its item and upgrade list fields unset, so a reset clears those lists
/// instead of restoring them.
/// </summary>
public class OriginalStats{
	
	public float soundLevel;
	public float musicLevel;
	public float souls;
	public float xp;
	public float atk;
	public float def;
	public float crit;
	public float xpRate;
	public float soulsRate;
	public float magnetPower;
	public float soulsMax;
	public float hpMax;
	public float xpMax;
	public float xpLevel;
	public int chestLevel;
	public int selectedLevel;
	public List<Item> inventoryItems;
	public List<BattleUpgrade> battleUpgrades;
	public List<ResourceUpgrade> resourceUpgrades;
	public  Item weaponSlot;
	public Item armorSlot;
	public Item necklaceSlot;
	public Item potionSlot;
	public bool hasWeapon;
	public bool hasArmor;
	public bool hasNecklace;
	public bool hasPotion;
}

public class _GameSaveLoad : MonoBehaviour {

	public bool showGUI;

	private string _FileLocation;
	private string _FileName;
	/// <summary>
	/// Set true once Start has either loaded a save or treated the player as new.
	/// </summary>
	public bool isInit=false;
	private UserData myData;
	private string _PlayerName;
	private string _data;

	private GameManager gm;
	private AudioManager am;
	private Player p;
	public Inventory inventory;
	public OriginalStats os = new OriginalStats();
	/// <summary>
	/// After saveOriginalStats or save these share the list objects of the inventory and
	/// GameManager rather than holding copies.
	/// </summary>
	public List<Item> items = new List<Item>();
	public List<BattleUpgrade> bu = new List<BattleUpgrade>();
	public List<ResourceUpgrade> ru = new List<ResourceUpgrade>();


	void Start () {

		am = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
		gm = GameObject.Find("GameManager").GetComponent<GameManager>();
		p = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
		inventory = GameObject.FindGameObjectWithTag("Inventory").GetComponent<Inventory>();

		// Where we want to save and load to and from
		_FileLocation = Application.persistentDataPath;
		
		// what we want to save the file as
		_FileName = "SaveData.xml";
		
		// PlayerName
		_PlayerName ="UserData";


		// Must run before load: it records the scene's values rather than the saved ones, and it
		// empties the inventory and upgrade lists, which load then replaces.
		saveOriginalStats();

		// this is the blank object we are creating            
		myData = new UserData();

		// Only a present "firstPlay" key and a saved, non-empty SaveData.xml cause the file to be
		// read. clearPrefs removes the key, and the next Start then treats the player as new.
		FileInfo saved = new FileInfo(Path.Combine(_FileLocation, _FileName));
		if (PlayerPrefs.HasKey("firstPlay") && saved.Exists && saved.Length > 0)
		{
			print ("Returning Player..");
			load();
			PlayerPrefs.SetInt("firstPlay",1);
		}
		else
		{
			PlayerPrefs.SetInt("firstPlay",1);
			isInit =true;
		}
		
	}
	/// <summary>
	/// Deletes every PlayerPrefs key, not only firstPlay; SaveData.xml stays on disk.
	/// </summary>
	public void clearPrefs(){

		PlayerPrefs.DeleteAll();

	}
	public void save(){

		myData._iUser.soundLevel = am.soundLevel;
		myData._iUser.musicLevel = am.musicLevel;

		items = inventory.inventory;
		bu = gm.battleUpgrades;
		ru = gm.resourceUpgrades;

		myData._iUser.souls = p.souls;
		myData._iUser.xp=p.xp;
		myData._iUser.atk=p.baseAttack;
		myData._iUser.def = p.baseDefense;
		myData._iUser.crit=p.baseCritical;
		myData._iUser.xpRate=p.baseXPRate;
		myData._iUser.soulsRate=p.baseSoulsRate;
		myData._iUser.soulsMax=p.soulsMax;
		myData._iUser.hpMax=p.baseHPMax;
		myData._iUser.xpMax=p.XPMax;
		myData._iUser.magnetPower=p.magnetPower;
		myData._iUser.chestLevel =p.chestLevel;
		myData._iUser.selectedLevel=p.selectedLevel;
		myData._iUser.xpLevel=p.xpLevel;
		// Lists are stored by reference, so the XML holds whatever the inventory, upgrade and
		// mission lists contain at the moment of serialization.
		myData._iUser.inventoryItems = inventory.inventory;
		myData._iUser.battleUpgrades = bu;
		myData._iUser.resourceUpgrades = ru;

		myData._iUser.missionsUnlocked = gm.missionsUnlocked;

		myData._iUser.weaponSlot = p.weaponSlot;
		myData._iUser.hasWeapon = p.hasWeapon;
		myData._iUser.armorSlot = p.armorSlot;
		myData._iUser.hasArmor = p.hasArmor;
		myData._iUser.necklaceSlot = p.necklaceSlot;
		myData._iUser.hasNecklace = p.hasNecklace;
		myData._iUser.potionSlot = p.potionSlot;
		myData._iUser.hasPotion = p.hasPotion;


		// Serialization must happen first because CreateXML only writes the _data string.
		_data = SerializeObject(myData);
		
		CreateXML();// this is what actually creates the file on disk
		

	}
	/// <summary>
	/// File.OpenText throws if SaveData.xml does not exist. If the file is empty, myData keeps the
	/// blank object from Start, so every value applied below is zero, false or null; Start calls
	/// this only for a saved, non-empty file.
	/// </summary>
	public void load(){

		LoadXML(); // this loads the select xml file
		
		if(_data != String.Empty)
		{
			// The cast holds because DeserializeObject builds its serializer for UserData;
			// malformed XML makes Deserialize throw before any value below is applied.
			myData = (UserData)DeserializeObject(_data);
		}


		am.soundLevel=myData._iUser.soundLevel;
		am.musicLevel=myData._iUser.musicLevel;
		p.souls=myData._iUser.souls;
		p.xp=myData._iUser.xp;
		p.baseAttack = myData._iUser.atk;
		p.baseDefense = myData._iUser.def;
		p.baseCritical = myData._iUser.crit;
		p.baseXPRate=myData._iUser.xpRate;
		p.baseSoulsRate=myData._iUser.soulsRate;
		p.soulsMax=myData._iUser.soulsMax;
		p.baseHPMax=myData._iUser.hpMax;
		p.XPMax=myData._iUser.xpMax;
		p.magnetPower=myData._iUser.magnetPower;
		p.chestLevel=myData._iUser.chestLevel;
		p.selectedLevel=myData._iUser.selectedLevel;
		p.xpLevel=myData._iUser.xpLevel;
		// Empties the old list object before the deserialized one replaces it, so any other
		// reference to the old list, such as items, now sees it empty.
		inventory.inventory.Clear();
		inventory.inventory = myData._iUser.inventoryItems;
		gm.battleUpgrades=myData._iUser.battleUpgrades;
		gm.resourceUpgrades=myData._iUser.resourceUpgrades;

		// Missions come only from the file; saveOriginalStats never clears this list.
		gm.missionsUnlocked = myData._iUser.missionsUnlocked;

		p.weaponSlot =myData._iUser.weaponSlot ;
		p.hasWeapon=myData._iUser.hasWeapon;
		p.armorSlot=myData._iUser.armorSlot;
		p.hasArmor=myData._iUser.hasArmor;
		p.necklaceSlot=myData._iUser.necklaceSlot;
		p.hasNecklace=myData._iUser.hasNecklace;
		p.potionSlot=myData._iUser.potionSlot;
		p.hasPotion=myData._iUser.hasPotion;
		isInit =true;

	}

	/// <summary>
	/// Copies the current audio levels, stats and equipment slots into os, then empties the
	/// inventory and both upgrade lists so a new player starts with none. xp is not recorded, and
	/// loadOriginalStats sets it to zero.
	/// </summary>
	public void saveOriginalStats(){

		items = inventory.inventory;
		bu = gm.battleUpgrades;
		ru = gm.resourceUpgrades;


		os.soundLevel = am.soundLevel;
		os.musicLevel = am.musicLevel;

		os.souls = p.souls;
		os.atk=p.baseAttack;
		os.def = p.baseDefense;
		os.crit=p.baseCritical;
		os.xpRate=p.baseXPRate;
		os.soulsRate=p.baseSoulsRate;
		os.soulsMax=p.soulsMax;
		os.hpMax=p.baseHPMax;
		os.xpMax=p.XPMax;
		os.magnetPower=p.magnetPower;
		os.chestLevel =p.chestLevel;
		os.selectedLevel=p.selectedLevel;
		os.xpLevel=p.xpLevel;

		// Runs after items, bu and ru were pointed at these lists, so those fields share the
		// now-empty lists.
		gm.resourceUpgrades.Clear();
		gm.battleUpgrades.Clear();
		inventory.inventory.Clear();



		os.weaponSlot = p.weaponSlot;
		os.hasWeapon = p.hasWeapon;
		os.armorSlot = p.armorSlot;
		os.hasArmor = p.hasArmor;
		os.necklaceSlot = p.necklaceSlot;
		os.hasNecklace = p.hasNecklace;
		os.potionSlot = p.potionSlot;
		os.hasPotion = p.hasPotion;
	}
	/// <summary>
	/// Reverts the components to the snapshot in os and also clears the missions list, which
	/// saveOriginalStats leaves alone; nothing is written to disk here, so the file changes only on
	/// the next save.
	/// </summary>
	public void loadOriginalStats(){
		print ("start the method");
		am.soundLevel=os.soundLevel;
		am.musicLevel=os.musicLevel;
		p.souls=os.souls;
		p.baseAttack = os.atk;
		p.baseDefense = os.def;
		p.baseCritical = os.crit;
		p.baseXPRate=os.xpRate;
		p.baseSoulsRate=os.soulsRate;
		p.soulsMax=os.soulsMax;
		p.baseHPMax=os.hpMax;
		p.XPMax=os.xpMax;
		p.magnetPower=os.magnetPower;
		p.chestLevel=os.chestLevel;
		p.selectedLevel=os.selectedLevel;
		p.xpLevel=os.xpLevel;
		p.xp=0;
		inventory.inventory.Clear();
		gm.battleUpgrades.Clear();
		gm.resourceUpgrades.Clear();
		gm.missionsUnlocked.Clear();

		p.weaponSlot =os.weaponSlot ;
		p.hasWeapon=os.hasWeapon;
		p.armorSlot=os.armorSlot;
		p.hasArmor=os.hasArmor;
		p.necklaceSlot=os.necklaceSlot;
		p.hasNecklace=os.hasNecklace;
		p.potionSlot=os.potionSlot;
		p.hasPotion=os.hasPotion;

	}

	/// <summary>
	/// Turns the serializer's UTF-8 output bytes into the string kept in _data;
	/// StringToUTF8ByteArray reverses this for DeserializeObject.
	/// </summary>
	private string UTF8ByteArrayToString(byte[] characters) {
		
		UTF8Encoding encoding = new UTF8Encoding();
		string constructedString = encoding.GetString(characters);
		return (constructedString);
	}
	
	private byte[] StringToUTF8ByteArray(string pXmlString) {
		UTF8Encoding encoding = new UTF8Encoding();
		byte[] byteArray = encoding.GetBytes(pXmlString);
		return byteArray;
	}
	
	// Here we serialize our UserData object of myData
	private string SerializeObject(object pObject) {
		string XmlizedString = null;
		MemoryStream memoryStream = new MemoryStream();
		// XmlSerializer writes only public fields and properties, so only the public members of
		// UserData and of the item and upgrade types get saved.
		XmlSerializer xs = new XmlSerializer(typeof(UserData));
		XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
		xs.Serialize(xmlTextWriter, pObject);
		XmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());
		return XmlizedString;
	}

		// Here we deserialize it back into its original form
	private object DeserializeObject(string pXmlizedString) {
		XmlSerializer xs = new XmlSerializer(typeof(UserData));
		MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
		return xs.Deserialize(memoryStream);
	}

		// Finally our save and load methods for the file itself
	private void CreateXML() {
		StreamWriter writer; 
		FileInfo t = new FileInfo(Path.Combine(_FileLocation, _FileName)); 
		// Both branches call CreateText, which creates the file or truncates an existing one, so
		// each save replaces the whole file.
		if(!t.Exists) { 
			writer = t.CreateText(); 
		} 
		else { 
			writer = t.CreateText(); 
		} writer.Write(_data); 
		writer.Close();
	}

	private void LoadXML()
	{
		// OpenText decodes as UTF-8, which matches the StreamWriter that CreateText returns.
		StreamReader r = File.OpenText(Path.Combine(_FileLocation, _FileName));
		_data = r.ReadToEnd();
		r.Close();
	}

	void OnApplicationQuit(){

		print ("Save to:" + _FileLocation + _FileName);
		// Whatever state is in memory at quit is written, including a reset made by
		// loadOriginalStats.
		save ();

	}
}
