/*
 * Keeps one lazily created component that holds player settings and progress and saves them with
 * BinaryFormatter under the persistent data path. There is one shared roster file with three user
 * slots and the active name, and one file per user name with that user's progress. Awake clears
 * the roster on the first run flagged in PlayerPrefs, creates an empty one if it is missing, then
 * loads the roster and, when a name is active, that user's progress. Save and Load copy fields one
 * by one between the component and GameData, and SaveUser and LoadUser do the same with UserData.
 * Both loaders read through SaveDataBinder.
 */
using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

public class DataManager : MonoBehaviour
{

    /// <summary>
    /// Backing field for the instance property. It is set only by that getter, not by Awake, so a
    /// scene copy is found by search on first access.
    /// </summary>
    static DataManager Instance;

    public bool BgSound = true;
    public bool OtherSound = true;
    public bool TraditionalTile = false;
    public bool customCursor = false;
    public bool fullScreen = true;
    /// <summary>
    /// Name of the user whose file Save writes and whose file Awake loads. When it is empty, Awake
    /// loads no progress.
    /// </summary>
    public string activeUser = string.Empty;
    /// <summary>
    /// Three user slots, parallel to userNameExist and isUserNew and chosen by userIndex. LoadUser
    /// replaces all these arrays with the roster's own, whose names start as null rather than
    /// empty.
    /// </summary>
    public string[] username = new string[] { string.Empty, string.Empty, string.Empty };
    public bool[] userNameExist = new bool[3];
    public int userIndex;
    public bool[] isUserNew = new bool[3];

    /// <summary>
    /// Base name of the shared roster file, stored as this name plus .dat in the same folder as the
    /// per-user files, so a user with this exact name would share its path.
    /// </summary>
    string userDataFileName = "cc";
    public bool levelScreenPopUpBool;
    public int currentScore = 1000;
    public int currentStageNo;
    public int currentLevelNo;
    public string currentSceneName = string.Empty;


    public int[] sectionTotalGoldenTileCount = new int[12];
    public bool[] achivementBool = new bool[12];
    public int[] achivmentPopCount = new int[12];
    /// <summary>
    /// Twelve rows of fifteen flags. Only the first entry starts true here, while a new GameData
    /// has every entry false, so a file made by CreateFile loads with none set.
    /// </summary>
    public bool[,] unlock = { { true, false, false, false, false, false, false, false, false, false, false, false, false, false, false },
        { false, false, false, false, false, false, false, false, false, false, false, false, false, false, false },
        { false, false, false, false, false, false, false, false, false, false, false, false, false, false, false },
        { false, false, false, false, false, false, false, false, false, false, false, false, false, false, false },
        { false, false, false, false, false, false, false, false, false, false, false, false, false, false, false },
        { false, false, false, false, false, false, false, false, false, false, false, false, false, false, false },
        { false, false, false, false, false, false, false, false, false, false, false, false, false, false, false },
        { false, false, false, false, false, false, false, false, false, false, false, false, false, false, false },
        { false, false, false, false, false, false, false, false, false, false, false, false, false, false, false },
        { false, false, false, false, false, false, false, false, false, false, false, false, false, false, false },
        { false, false, false, false, false, false, false, false, false, false, false, false, false, false, false },
        { false, false, false, false, false, false, false, false, false, false, false, false, false, false, false }
    };		//[12,15]
    public int[,] stars = new int[12, 15];
    public int[,] achivmentTaken = new int[12, 15];
    public bool[,] storyShown = new bool[12, 2];	

    /// <summary>
    /// Returns the single DataManager, first searching the loaded scenes and otherwise building a
    /// new GameObject for it. Adding the component runs its Awake at once, so a new instance has
    /// read the save files before the getter returns. DontDestroyOnLoad then keeps it across scene
    /// loads.
    /// </summary>
    public static DataManager instance
    {
        get
        {
            if (Instance == null)
            {


                Instance = FindObjectOfType<DataManager>();
                if (Instance == null)
                {
                    GameObject singleton = new GameObject();
                    Instance = singleton.AddComponent<DataManager>();
                    singleton.name = "DataManager";
                }
                DontDestroyOnLoad(Instance.gameObject);

            }
            return Instance;
        }
    }

    /// <summary>
    /// Startup order matters: first-run cleanup, then roster creation, then LoadUser, and only then
    /// the activeUser test, which depends on the roster just read.
    /// </summary>
    void Awake()
    {
        print(Application.persistentDataPath + "/");
        //Load all user name and Datas if not exist create one

        if (PlayerPrefs.GetInt("firstTime", 0) == 0)
        {
            //For first time User
            Debug.Log("First time Exicuted");
            // The flag is set before the file check, so the roster wipe below happens at most once
            // per PlayerPrefs store.
            PlayerPrefs.SetInt("firstTime", 1);
            if (File.Exists(Application.persistentDataPath + "/" + userDataFileName + ".dat"))
            {
                Debug.Log("File Existed and Cleared");
                File.Delete(Application.persistentDataPath + "/" + userDataFileName + ".dat");
            }
        }

        // Writes a default UserData so LoadUser finds a roster. Its names are null and activeUser
        // is empty, so no progress is loaded afterwards.
        if (!File.Exists(Application.persistentDataPath + "/" + userDataFileName + ".dat"))
        {

            Debug.Log("Dat File creation Started");
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Create(Application.persistentDataPath + "/" + userDataFileName + ".dat");
            UserData userdata = new UserData();
            bf.Serialize(file, userdata);
            file.Close();
            Debug.Log("Dat File Created");
        }

        LoadUser();

        if (activeUser != string.Empty)
        {
            Load(activeUser);
        }
    }

    private void Start()
    {
        // Sets the Android spinner style used when the activity indicator is later started through
        // Handheld.
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
    }

    void Update()
    {

    }

    public void GetHighScore()
    {

    }

    /// <summary>
    /// Makes sure a progress file exists for userName, then loads it. The PlayerPrefs key firstTime
    /// plus the name makes the first call for a name delete any leftover file, so the user starts
    /// from defaults; later calls keep the file. Example: for p1, key firstTimep1 goes from 0 to 1
    /// and p1.dat is rewritten from a new GameData.
    /// </summary>
    public void CreateFile(string userName)
    {

        if (PlayerPrefs.GetInt("firstTime" + userName, 0) == 0)
        {
            //For first time User
            Debug.Log("First time Exicuted" + userName);
            PlayerPrefs.SetInt("firstTime" + userName, 1);
            if (File.Exists(Application.persistentDataPath + "/" + userName + ".dat"))
            {
                Debug.Log("File Existed and Cleared" + userName);
                File.Delete(Application.persistentDataPath + "/" + userName + ".dat");
            }
        }
        if (!File.Exists(Application.persistentDataPath + "/" + userName + ".dat"))
        {

            Debug.Log("Dat File creation Started");
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Create(Application.persistentDataPath + "/" + userName + ".dat");
            GameData data = new GameData();
            bf.Serialize(file, data);
            file.Close();
            Debug.Log("Dat File Created" + username[userIndex]);
        }

        // An empty name points at the file named just .dat, which is still created above, but
        // loading it is skipped.
        if (userName != string.Empty)
        {
            Load(userName);
        }

    }

    /// <summary>
    /// Writes the current fields into activeUser's file, creating the file if it is absent. The
    /// arrays are handed to GameData by reference, and serialization writes their contents at this
    /// moment.
    /// </summary>
    public void Save()
    {

        BinaryFormatter bf = new BinaryFormatter();
        FileStream file;
        if (!File.Exists(Application.persistentDataPath + "/" + activeUser + ".dat"))
        {
            file = File.Create(Application.persistentDataPath + "/" + activeUser + ".dat");
        }
        else
        {
            file = File.Open(Application.persistentDataPath + "/" + activeUser + ".dat", FileMode.Open);
        }
        GameData data = new GameData();
        data.BgSound = BgSound;
        // OtherSound is stored under the GameData field MusicMute, and Load reads it back from
        // there.
        data.MusicMute = OtherSound;
        data.TraditionalTile = TraditionalTile;
        data.unlock = unlock;
        data.stars = stars;
        data.currentScore = currentScore;
        data.currentStageNo = currentStageNo;
        data.currentLevelNo = currentLevelNo;
        data.sectionTotalGoldenTileCount = sectionTotalGoldenTileCount;
        data.levelScreenPopUpBool = levelScreenPopUpBool;
        data.achivementBool = achivementBool;
        data.achivmentPopCount = achivmentPopCount;
        data.achivmentTaken = achivmentTaken;
        data.currentSceneName = currentSceneName;
        data.customCursor = customCursor;
        data.fullScreen = fullScreen;
        data.storyShown = storyShown;
        bf.Serialize(file, data);
        file.Close();


        Debug.Log("Dat File Saving Ended *************************************************");
    }

    /// <summary>
    /// Replaces in-memory progress with the contents of username's file. If the file is missing
    /// nothing changes, so the previous user's values stay. Arrays are replaced rather than filled,
    /// so references taken to the old arrays keep the old values.
    /// </summary>
    public void Load(string username)
    {

        if (File.Exists(Application.persistentDataPath + "/" + username + ".dat"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            // The binder makes Deserialize reject any type other than the two save classes and
            // primitive or string values and arrays.
            bf.Binder = new SaveDataBinder();
            FileStream file = File.Open(Application.persistentDataPath + "/" + username + ".dat", FileMode.Open);
            GameData data = (GameData)bf.Deserialize(file);
            file.Close();
            BgSound = data.BgSound;
            OtherSound = data.MusicMute;
            TraditionalTile = data.TraditionalTile;
            unlock = data.unlock;
            stars = data.stars;
            currentScore = data.currentScore;
            currentStageNo = data.currentStageNo;
            currentLevelNo = data.currentLevelNo;
            sectionTotalGoldenTileCount = data.sectionTotalGoldenTileCount;
            levelScreenPopUpBool = data.levelScreenPopUpBool;
            achivementBool = data.achivementBool;
            achivmentPopCount = data.achivmentPopCount;
            achivmentTaken = data.achivmentTaken;
            currentSceneName = data.currentSceneName;
            customCursor = data.customCursor;
            fullScreen = data.fullScreen;
            storyShown = data.storyShown;
        }
    }

    /// <summary>
    /// Removes only the progress file. The roster entries and the name's firstTime key stay, so a
    /// later CreateFile with that name skips the wipe step but still builds a default file because
    /// none exists.
    /// </summary>
    public void Delete(string username)
    {
        File.Delete(Application.persistentDataPath + "/" + username + ".dat");
        print(Application.persistentDataPath + "/");
    }

    /// <summary>
    /// Writes the roster fields to the shared file, creating it if absent. Only this method stores
    /// slot or activeUser changes.
    /// </summary>
    public void SaveUser()
    {

        BinaryFormatter bf = new BinaryFormatter();
        FileStream file;
        if (!File.Exists(Application.persistentDataPath + "/" + userDataFileName + ".dat"))
        {
            file = File.Create(Application.persistentDataPath + "/" + userDataFileName + ".dat");
        }
        else
        {
            file = File.Open(Application.persistentDataPath + "/" + userDataFileName + ".dat", FileMode.Open);
        }
        UserData userdata = new UserData();
        userdata.activeUser = activeUser;
        userdata.username = username;
        userdata.userNameExist = userNameExist;
        userdata.userIndex = userIndex;
        userdata.isUserNew = isUserNew;
        bf.Serialize(file, userdata);
        file.Close();
    }

    /// <summary>
    /// Reads the roster back and replaces activeUser and the slot arrays. With no file, the field
    /// defaults stay.
    /// </summary>
    public void LoadUser()
    {

        if (File.Exists(Application.persistentDataPath + "/" + userDataFileName + ".dat"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new SaveDataBinder();
            FileStream file = File.Open(Application.persistentDataPath + "/" + userDataFileName + ".dat", FileMode.Open);
            UserData userdata = (UserData)bf.Deserialize(file);
            file.Close();

            activeUser = userdata.activeUser;
            username = userdata.username;
            userNameExist = userdata.userNameExist;
            userIndex = userdata.userIndex;
            isUserNew = userdata.isUserNew;
        }
    }
}

/// <summary>
/// Limits what save files may instantiate. GameData and UserData are matched by full name whatever
/// assembly is recorded. Any other name must resolve to a primitive or string type or an array of
/// one, such as System.Int32[,]. Everything else throws SerializationException, which makes
/// Deserialize fail.
/// </summary>
sealed class SaveDataBinder : SerializationBinder
{
    public override Type BindToType(string assemblyName, string typeName)
    {
        if (typeName == typeof(GameData).FullName)
            return typeof(GameData);
        if (typeName == typeof(UserData).FullName)
            return typeof(UserData);

        Type type = Type.GetType(typeName, false);
        if (type != null)
        {
            // For arrays the check looks at the element type, so bool[,] passes through bool.
            Type element = type.IsArray ? type.GetElementType() : type;
            if (element.IsPrimitive || element == typeof(string))
                return type;
        }
        throw new SerializationException("Unexpected type in save file: " + typeName);
    }
}


/// <summary>
/// Roster record in the shared file; its username entries start null, not empty.
/// </summary>
[Serializable]
class UserData
{
    public string activeUser = string.Empty;
    public string[] username = new string[3];
    public bool[] userNameExist = new bool[3];
    public int userIndex;
    public bool[] isUserNew = new bool[3];
}


/// <summary>
/// Progress record for one user, copied field by field by Save and Load. A new one has currentScore
/// 1000 and every unlock, stars and achievement entry zero or false.
/// </summary>
[Serializable]
class GameData
{
    public bool BgSound = true;
    public bool MusicMute = true;
    public bool TraditionalTile = false;
    public bool customCursor = false;
    public bool fullScreen = true;
    public int currentStageNo;
    public int currentLevelNo;
    public bool levelScreenPopUpBool;
    public bool[,] unlock = new bool[12, 15];
    public int[,] stars = new int[12, 15];
    public int currentScore = 1000;
    public int[] sectionTotalGoldenTileCount = new int[12];
    public bool[] achivementBool = new bool[12];
    public int[] achivmentPopCount = new int[12];
    public int[,] achivmentTaken = new int[12, 15];
    public string currentSceneName = string.Empty;
    public bool[,] storyShown = new bool[12, 2];	
}//end of class GameData
