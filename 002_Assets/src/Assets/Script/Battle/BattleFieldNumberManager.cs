/*
 * Spawns floating reward numbers on the battle field. Field_Number_Setting first plays the touched
 * object's harvest icon animation for the chosen mode. It then rebuilds a digit display inside the
 * m_objFieldNumber template, using the number's digit count to decide which named child slots get
 * a plus-sign prefab and which get per-digit prefabs, and clones that template at the touched
 * object's position. The images that one call attaches to the template are destroyed at the start
 * of the next call, so each call starts from a template cleared of them. Box_Drop_Up only plays a
 * touched object's combined icon animation, and the component is reached through the lazily
 * created singleton instance.
 */
using UnityEngine;
using System.Collections;

public class BattleFieldNumberManager : MonoBehaviour
{
    /// <summary>
    /// Starting value for each timer appended to m_Field_Number_Time; every call adds one entry.
    /// </summary>
    private float m_Drop_Time;
    /// <summary>
    /// Template whose descendants named set_0 and 01 to 05 act as digit slots; the digit images are
    /// attached to the template itself before it is cloned. It must be assigned before
    /// Field_Number_Setting runs, because a manager created by the instance getter starts with it
    /// null.
    /// </summary>
    public GameObject m_objFieldNumber;
    /// <summary>
    /// Last clone of the template created by Field_Number_Setting.
    /// </summary>
    private GameObject Number_Frame;
    /// <summary>
    /// Scratch reference to the prefab most recently loaded for a slot; its localScale is copied
    /// onto the instance made from it.
    /// </summary>
    private GameObject m_Number_Img;
    private GameObject m_Number_Icon_Img;

    /// <summary>
    /// Images currently attached to the template's slots, one field per slot; the next
    /// Field_Number_Setting call destroys each one that still exists before building the new
    /// number, so a shorter number shows no leftover digits.
    /// </summary>
    private GameObject m_Number_00_Img;
    private GameObject m_Number_01_Img;
    private GameObject m_Number_02_Img;
    private GameObject m_Number_03_Img;
    private GameObject m_Number_04_Img;
    private GameObject m_Number_05_Img;

    private GameObject m_Money_Image;
    private GameObject m_Exp_Image;
    private GameObject m_Gem_Image;

    /// <summary>
    /// Every image instantiated by Field_Number_Setting is appended here, and each call also
    /// appends one timer and one cloned frame to the other two lists, so those two grow together
    /// and match by index.
    /// </summary>
    private ArrayList m_Number_Array = new ArrayList();
    private ArrayList m_Field_Number_Frame = new ArrayList();
    private ArrayList m_Field_Number_Time = new ArrayList();

    private static BattleFieldNumberManager s_Instance = null;
    /// <summary>
    /// Returns the cached manager, otherwise the first one found in the scene, otherwise a new
    /// GameObject carrying a fresh component; the result is cached in s_Instance so the search runs
    /// only while it is null.
    /// </summary>
    public static BattleFieldNumberManager instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(BattleFieldNumberManager)) as BattleFieldNumberManager;
                if (s_Instance == null)
                {
                    GameObject obj = new GameObject("BattleFieldNumberManager");
                    s_Instance = obj.AddComponent(typeof(BattleFieldNumberManager)) as BattleFieldNumberManager;
                }
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// Clearing the cached reference on quit means a later access through instance searches the
    /// scene again rather than returning the component being torn down.
    /// </summary>
    void OnApplicationQuit()
    {
        s_Instance = null;
    }
    /// <summary>
    /// Loads the three harvest icon prefabs from Resources once, when the component wakes; if a
    /// path holds no GameObject asset the cast leaves that field null.
    /// </summary>
    void Awake()
    {
        m_Money_Image = Resources.Load("Prefab/UI/harvest_Icon/Battle/Icon_harvest_Money") as GameObject;
        m_Exp_Image = Resources.Load("Prefab/UI/harvest_Icon/Battle/Icon_harvest_EXP") as GameObject;
        m_Gem_Image = Resources.Load("Prefab/UI/harvest_Icon/Battle/Icon_harvest_Gem") as GameObject;
    }

    /// <summary>
    /// Chooses which harvest icon child Field_Number_Setting animates: mana, coin or gem.
    /// </summary>
    public enum BattleFieldNumber_Mode
    {
        MANA_MODE,
        COIN_MODE,
        GEM_MODE
    }

    /// <summary>
    /// Plays the Animation on every descendant of Touch_obj, Touch_obj itself included, named
    /// harvest_Icon_All(Clone); the (Clone) suffix is the name Unity gives instantiated copies.
    /// Each match must carry an Animation component, since the animation property is null without
    /// one.
    /// </summary>
    public void Box_Drop_Up(GameObject Touch_obj)
    {
        Transform[] Effect_Transform;
        Effect_Transform = Touch_obj.GetComponentsInChildren<Transform>();

        foreach (Transform itr_Transform in Effect_Transform)
        {
            if (itr_Transform.name == "harvest_Icon_All(Clone)")
            {
                itr_Transform.gameObject.animation.Play();
            }
        }
    }
    /// <summary>
    /// Shows Number at Touch_obj's position by clearing the previous images, playing the icon
    /// animation for Field_Mode, filling the template's slots with a plus sign and the digits, and
    /// then cloning the template. The order matters because the clone copies whatever images sit
    /// under the template at the moment Instantiate runs.
    /// </summary>
    public void Field_Number_Setting(GameObject Touch_obj, int Number, BattleFieldNumber_Mode Field_Mode)
    {
        Vector3 Field_Hit_Pos = Touch_obj.transform.position;
        // Only the manager's own transform is rotated; the digit images and the clone are not
        // parented to it here.
        transform.rotation = Quaternion.Euler(330, 45, 180);

        m_Field_Number_Time.Add(m_Drop_Time);

        // Digit count of the decimal text, for example 12345 gives 5 and 7 gives 1; it selects one
        // of the five slot layouts below.
        int Number_Length = Number.ToString().Length;

        // DestroyImmediate removes the old images at once, whereas Destroy would wait until the
        // end of the frame and leave them under the template when it is searched and cloned later
        // in this call.
        if (m_Number_Icon_Img) DestroyImmediate(m_Number_Icon_Img);

        if (m_Number_00_Img) DestroyImmediate(m_Number_00_Img);
        if (m_Number_01_Img) DestroyImmediate(m_Number_01_Img);
        if (m_Number_02_Img) DestroyImmediate(m_Number_02_Img);
        if (m_Number_03_Img) DestroyImmediate(m_Number_03_Img);
        if (m_Number_04_Img) DestroyImmediate(m_Number_04_Img);
        if (m_Number_05_Img) DestroyImmediate(m_Number_05_Img);

        Transform[] Effect_Transform;
        Effect_Transform = Touch_obj.GetComponentsInChildren<Transform>();

        // Only the icon whose name matches Field_Mode plays, for example COIN_MODE plays
        // harvest_Icon_Coin(Clone); other icons under Touch_obj are left alone, and with no match
        // nothing plays.
        foreach (Transform itr_Transform in Effect_Transform)
        {
            if (Field_Mode == BattleFieldNumber_Mode.COIN_MODE)
            {
                if (itr_Transform.name == "harvest_Icon_Coin(Clone)")
                {
                    itr_Transform.gameObject.animation.Play();
                }
            }
            else if (Field_Mode == BattleFieldNumber_Mode.MANA_MODE)
            {
                if (itr_Transform.name == "harvest_Icon_Mana(Clone)")
                {
                    itr_Transform.gameObject.animation.Play();
                }
            }
            else if (Field_Mode == BattleFieldNumber_Mode.GEM_MODE)
            {
                if (itr_Transform.name == "harvest_Icon_Gem(Clone)")
                {
                    itr_Transform.gameObject.animation.Play();
                }
            }
        }

        Transform[] DamageNumber_Set;
        // Collects the template's active descendants, the template itself included; inactive slots
        // are skipped, so an inactive slot receives no image.
        DamageNumber_Set = m_objFieldNumber.GetComponentsInChildren<Transform>();
        

        foreach (Transform itr_Transform in DamageNumber_Set)
        {
            // Five or more digits put a plus sign in set_0 and the last five digits in 01 to 05.
            // For 12345, slot 01 gets 1 and slot 05 gets 5; for 123456 the leading 1 is dropped
            // and 23456 is shown.
            if (Number_Length >= 5)//xxxxx
            {
                if (itr_Transform.name == "set_0")
                {
                    m_Number_Img = Resources.Load("Prefab/UI/Number_Field/number_plus") as GameObject;
                    // The position and rotation given to Instantiate are overwritten once the
                    // image is parented, so only the local values set next take effect.
                    m_Number_00_Img = Instantiate(m_Number_Img, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(20, 225, 0)) as GameObject;
                    Vector3 v_Y_0 = new Vector3(0, 0, 0);
                    m_Number_00_Img.transform.parent = itr_Transform.transform;
                    m_Number_00_Img.transform.localPosition = v_Y_0;
                    // The plus sign is left at the slot's own orientation, since 360 degrees is no
                    // turn, while each digit below is turned 180 degrees about Y.
                    m_Number_00_Img.transform.localRotation = Quaternion.Euler(0, 360, 0);
                    // Setting parent keeps the world transform and rescales the local one, so the
                    // prefab's localScale is copied back to size the image relative to its slot.
                    m_Number_00_Img.transform.localScale = m_Number_Img.transform.localScale;

                    m_Number_Array.Add(m_Number_00_Img);
                }
                if (itr_Transform.name == "01")
                {
                    // Takes the character five places from the end of the number's text and loads
                    // the prefab named number_ followed by that digit; slots 02 to 05 step the
                    // offset down to 4, 3, 2 and 1, so in this layout 05 gets the last digit.
                    m_Number_Img = Resources.Load("Prefab/UI/Number_Field/number_" + Number.ToString().Substring(Number_Length - 5, 1)) as GameObject;
                    m_Number_01_Img = Instantiate(m_Number_Img, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(20, 225, 0)) as GameObject;
                    Vector3 v_Y_0 = new Vector3(0, 0, 0);
                    m_Number_01_Img.transform.parent = itr_Transform.transform;
                    m_Number_01_Img.transform.localPosition = v_Y_0;
                    m_Number_01_Img.transform.localRotation = Quaternion.Euler(0, 180, 0);
                    m_Number_01_Img.transform.localScale = m_Number_Img.transform.localScale;

                    m_Number_Array.Add(m_Number_01_Img);
                }

                if (itr_Transform.name == "02")
                {
                    m_Number_Img = Resources.Load("Prefab/UI/Number_Field/number_" + Number.ToString().Substring(Number_Length - 4, 1)) as GameObject;
                    m_Number_02_Img = Instantiate(m_Number_Img, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(20, 225, 0)) as GameObject;
                    Vector3 v_Y_0 = new Vector3(0, 0, 0);
                    m_Number_02_Img.transform.parent = itr_Transform.transform;
                    m_Number_02_Img.transform.localPosition = v_Y_0;
                    m_Number_02_Img.transform.localRotation = Quaternion.Euler(0, 180, 0);
                    m_Number_02_Img.transform.localScale = m_Number_Img.transform.localScale;

                    m_Number_Array.Add(m_Number_02_Img);
                }
                if (itr_Transform.name == "03")
                {
                    m_Number_Img = Resources.Load("Prefab/UI/Number_Field/number_" + Number.ToString().Substring(Number_Length - 3, 1)) as GameObject;
                    m_Number_03_Img = Instantiate(m_Number_Img, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(20, 225, 0)) as GameObject;
                    Vector3 v_Y_0 = new Vector3(0, 0, 0);
                    m_Number_03_Img.transform.parent = itr_Transform.transform;
                    m_Number_03_Img.transform.localPosition = v_Y_0;
                    m_Number_03_Img.transform.localRotation = Quaternion.Euler(0, 180, 0);
                    m_Number_03_Img.transform.localScale = m_Number_Img.transform.localScale;

                    m_Number_Array.Add(m_Number_03_Img);
                }
                if (itr_Transform.name == "04")
                {
                    m_Number_Img = Resources.Load("Prefab/UI/Number_Field/number_" + Number.ToString().Substring(Number_Length - 2, 1)) as GameObject;
                    m_Number_04_Img = Instantiate(m_Number_Img, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(20, 225, 0)) as GameObject;
                    Vector3 v_Y_0 = new Vector3(0, 0, 0);
                    m_Number_04_Img.transform.parent = itr_Transform.transform;
                    m_Number_04_Img.transform.localPosition = v_Y_0;
                    m_Number_04_Img.transform.localRotation = Quaternion.Euler(0, 180, 0);
                    m_Number_04_Img.transform.localScale = m_Number_Img.transform.localScale;

                    m_Number_Array.Add(m_Number_04_Img);
                }
                if (itr_Transform.name == "05")
                {
                    m_Number_Img = Resources.Load("Prefab/UI/Number_Field/number_" + Number.ToString().Substring(Number_Length - 1, 1)) as GameObject;
                    m_Number_05_Img = Instantiate(m_Number_Img, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(20, 225, 0)) as GameObject;
                    Vector3 v_Y_0 = new Vector3(0, 0, 0);
                    m_Number_05_Img.transform.parent = itr_Transform.transform;
                    m_Number_05_Img.transform.localPosition = v_Y_0;
                    m_Number_05_Img.transform.localRotation = Quaternion.Euler(0, 180, 0);
                    m_Number_05_Img.transform.localScale = m_Number_Img.transform.localScale;

                    m_Number_Array.Add(m_Number_05_Img);
                }

            }
            else if (Number_Length >= 4)//xxxx
            {
                // Four digits put a plus sign in set_0 and the digits in 01 to 04, leaving 05
                // empty. For 4321, slot 01 gets 4 and slot 04 gets 1.
                if (itr_Transform.name == "set_0")
                {
                    m_Number_Img = Resources.Load("Prefab/UI/Number_Field/number_plus") as GameObject;
                    m_Number_00_Img = Instantiate(m_Number_Img, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(20, 225, 0)) as GameObject;
                    Vector3 v_Y_0 = new Vector3(0, 0, 0);
                    m_Number_00_Img.transform.parent = itr_Transform.transform;
                    m_Number_00_Img.transform.localPosition = v_Y_0;
                    m_Number_00_Img.transform.localRotation = Quaternion.Euler(0, 360, 0);
                    m_Number_00_Img.transform.localScale = m_Number_Img.transform.localScale;

                    m_Number_Array.Add(m_Number_00_Img);
                }
                if (itr_Transform.name == "01")
                {
                    m_Number_Img = Resources.Load("Prefab/UI/Number_Field/number_" + Number.ToString().Substring(Number_Length - 4, 1)) as GameObject;
                    m_Number_01_Img = Instantiate(m_Number_Img, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(20, 225, 0)) as GameObject;
                    Vector3 v_Y_0 = new Vector3(0, 0, 0);
                    m_Number_01_Img.transform.parent = itr_Transform.transform;
                    m_Number_01_Img.transform.localPosition = v_Y_0;
                    m_Number_01_Img.transform.localRotation = Quaternion.Euler(0, 180, 0);
                    m_Number_01_Img.transform.localScale = m_Number_Img.transform.localScale;

                    m_Number_Array.Add(m_Number_01_Img);
                }

                if (itr_Transform.name == "02")
                {
                    m_Number_Img = Resources.Load("Prefab/UI/Number_Field/number_" + Number.ToString().Substring(Number_Length - 3, 1)) as GameObject;
                    m_Number_02_Img = Instantiate(m_Number_Img, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(20, 225, 0)) as GameObject;
                    Vector3 v_Y_0 = new Vector3(0, 0, 0);
                    m_Number_02_Img.transform.parent = itr_Transform.transform;
                    m_Number_02_Img.transform.localPosition = v_Y_0;
                    m_Number_02_Img.transform.localRotation = Quaternion.Euler(0, 180, 0);
                    m_Number_02_Img.transform.localScale = m_Number_Img.transform.localScale;

                    m_Number_Array.Add(m_Number_02_Img);
                }
                if (itr_Transform.name == "03")
                {
                    m_Number_Img = Resources.Load("Prefab/UI/Number_Field/number_" + Number.ToString().Substring(Number_Length - 2, 1)) as GameObject;
                    m_Number_03_Img = Instantiate(m_Number_Img, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(20, 225, 0)) as GameObject;
                    Vector3 v_Y_0 = new Vector3(0, 0, 0);
                    m_Number_03_Img.transform.parent = itr_Transform.transform;
                    m_Number_03_Img.transform.localPosition = v_Y_0;
                    m_Number_03_Img.transform.localRotation = Quaternion.Euler(0, 180, 0);
                    m_Number_03_Img.transform.localScale = m_Number_Img.transform.localScale;

                    m_Number_Array.Add(m_Number_03_Img);
                }
                if (itr_Transform.name == "04")
                {
                    m_Number_Img = Resources.Load("Prefab/UI/Number_Field/number_" + Number.ToString().Substring(Number_Length - 1, 1)) as GameObject;
                    m_Number_04_Img = Instantiate(m_Number_Img, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(20, 225, 0)) as GameObject;
                    Vector3 v_Y_0 = new Vector3(0, 0, 0);
                    m_Number_04_Img.transform.parent = itr_Transform.transform;
                    m_Number_04_Img.transform.localPosition = v_Y_0;
                    m_Number_04_Img.transform.localRotation = Quaternion.Euler(0, 180, 0);
                    m_Number_04_Img.transform.localScale = m_Number_Img.transform.localScale;

                    m_Number_Array.Add(m_Number_04_Img);
                }
            }
            else if (Number_Length >= 3)//xxx
            {
                // Three digits move the plus sign to 01 and fill 02 to 04 with the digits, so
                // set_0 and 05 stay empty. For 250 the slots read plus, 2, 5, 0.
                if (itr_Transform.name == "01")
                {
                    m_Number_Img = Resources.Load("Prefab/UI/Number_Field/number_plus") as GameObject;
                    m_Number_01_Img = Instantiate(m_Number_Img, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(20, 225, 0)) as GameObject;
                    Vector3 v_Y_0 = new Vector3(0, 0, 0);
                    m_Number_01_Img.transform.parent = itr_Transform.transform;
                    m_Number_01_Img.transform.localPosition = v_Y_0;
                    m_Number_01_Img.transform.localRotation = Quaternion.Euler(0, 360, 0);
                    m_Number_01_Img.transform.localScale = m_Number_Img.transform.localScale;

                    m_Number_Array.Add(m_Number_01_Img);
                }
                if (itr_Transform.name == "02")
                {
                    m_Number_Img = Resources.Load("Prefab/UI/Number_Field/number_" + Number.ToString().Substring(Number_Length - 3, 1)) as GameObject;
                    m_Number_02_Img = Instantiate(m_Number_Img, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(20, 225, 0)) as GameObject;
                    Vector3 v_Y_0 = new Vector3(0, 0, 0);
                    m_Number_02_Img.transform.parent = itr_Transform.transform;
                    m_Number_02_Img.transform.localPosition = v_Y_0;
                    m_Number_02_Img.transform.localRotation = Quaternion.Euler(0, 180, 0);
                    m_Number_02_Img.transform.localScale = m_Number_Img.transform.localScale;

                    m_Number_Array.Add(m_Number_02_Img);
                }
                if (itr_Transform.name == "03")
                {
                    m_Number_Img = Resources.Load("Prefab/UI/Number_Field/number_" + Number.ToString().Substring(Number_Length - 2, 1)) as GameObject;
                    m_Number_03_Img = Instantiate(m_Number_Img, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(20, 225, 0)) as GameObject;
                    Vector3 v_Y_0 = new Vector3(0, 0, 0);
                    m_Number_03_Img.transform.parent = itr_Transform.transform;
                    m_Number_03_Img.transform.localPosition = v_Y_0;
                    m_Number_03_Img.transform.localRotation = Quaternion.Euler(0, 180, 0);
                    m_Number_03_Img.transform.localScale = m_Number_Img.transform.localScale;

                    m_Number_Array.Add(m_Number_03_Img);
                }
                if (itr_Transform.name == "04")
                {
                    m_Number_Img = Resources.Load("Prefab/UI/Number_Field/number_" + Number.ToString().Substring(Number_Length - 1, 1)) as GameObject;
                    m_Number_04_Img = Instantiate(m_Number_Img, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(20, 225, 0)) as GameObject;
                    Vector3 v_Y_0 = new Vector3(0, 0, 0);
                    m_Number_04_Img.transform.parent = itr_Transform.transform;
                    m_Number_04_Img.transform.localPosition = v_Y_0;
                    m_Number_04_Img.transform.localRotation = Quaternion.Euler(0, 180, 0);
                    m_Number_04_Img.transform.localScale = m_Number_Img.transform.localScale;

                    m_Number_Array.Add(m_Number_04_Img);
                }
            }
            else if (Number_Length >= 2)//xx
            {
                // Two digits put a plus sign in 02 and the digits in 03 and 04. For 42, slot 03
                // gets 4 and slot 04 gets 2.
                if (itr_Transform.name == "02")
                {
                    m_Number_Img = Resources.Load("Prefab/UI/Number_Field/number_plus") as GameObject;
                    m_Number_02_Img = Instantiate(m_Number_Img, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(20, 225, 0)) as GameObject;
                    Vector3 v_Y_0 = new Vector3(0, 0, 0);
                    m_Number_02_Img.transform.parent = itr_Transform.transform;
                    m_Number_02_Img.transform.localPosition = v_Y_0;
                    m_Number_02_Img.transform.localRotation = Quaternion.Euler(0, 360, 0);
                    m_Number_02_Img.transform.localScale = m_Number_Img.transform.localScale;

                    m_Number_Array.Add(m_Number_02_Img);
                }
                if (itr_Transform.name == "03")
                {
                    m_Number_Img = Resources.Load("Prefab/UI/Number_Field/number_" + Number.ToString().Substring(Number_Length - 2, 1)) as GameObject;
                    m_Number_03_Img = Instantiate(m_Number_Img, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(20, 225, 0)) as GameObject;
                    Vector3 v_Y_0 = new Vector3(0, 0, 0);
                    m_Number_03_Img.transform.parent = itr_Transform.transform;
                    m_Number_03_Img.transform.localPosition = v_Y_0;
                    m_Number_03_Img.transform.localRotation = Quaternion.Euler(0, 180, 0);
                    m_Number_03_Img.transform.localScale = m_Number_Img.transform.localScale;

                    m_Number_Array.Add(m_Number_03_Img);
                }
                if (itr_Transform.name == "04")
                {
                    m_Number_Img = Resources.Load("Prefab/UI/Number_Field/number_" + Number.ToString().Substring(Number_Length - 1, 1)) as GameObject;
                    m_Number_04_Img = Instantiate(m_Number_Img, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(20, 225, 0)) as GameObject;
                    Vector3 v_Y_0 = new Vector3(0, 0, 0);
                    m_Number_04_Img.transform.parent = itr_Transform.transform;
                    m_Number_04_Img.transform.localPosition = v_Y_0;
                    m_Number_04_Img.transform.localRotation = Quaternion.Euler(0, 180, 0);
                    m_Number_04_Img.transform.localScale = m_Number_Img.transform.localScale;

                    m_Number_Array.Add(m_Number_04_Img);
                }
            }
            else if (Number_Length >= 1)//x
            {
                // One digit puts a plus sign in 02 and the digit in 03, leaving 04 empty; 7 shows
                // as plus and 7, and 0 as plus and 0.
                if (itr_Transform.name == "02")
                {
                    m_Number_Img = Resources.Load("Prefab/UI/Number_Field/number_plus") as GameObject;
                    m_Number_02_Img = Instantiate(m_Number_Img, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(20, 225, 0)) as GameObject;
                    Vector3 v_Y_0 = new Vector3(0, 0, 0);
                    m_Number_02_Img.transform.parent = itr_Transform.transform;
                    m_Number_02_Img.transform.localPosition = v_Y_0;
                    m_Number_02_Img.transform.localRotation = Quaternion.Euler(0, 360, 0);
                    m_Number_02_Img.transform.localScale = m_Number_Img.transform.localScale;

                    m_Number_Array.Add(m_Number_02_Img);
                }
                if (itr_Transform.name == "03")
                {
                    m_Number_Img = Resources.Load("Prefab/UI/Number_Field/number_" + Number.ToString().Substring(Number_Length - 1, 1)) as GameObject;
                    m_Number_03_Img = Instantiate(m_Number_Img, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(20, 225, 0)) as GameObject;
                    Vector3 v_Y_0 = new Vector3(0, 0, 0);
                    m_Number_03_Img.transform.parent = itr_Transform.transform;
                    m_Number_03_Img.transform.localPosition = v_Y_0;
                    m_Number_03_Img.transform.localRotation = Quaternion.Euler(0, 180, 0);
                    m_Number_03_Img.transform.localScale = m_Number_Img.transform.localScale;

                    m_Number_Array.Add(m_Number_03_Img);
                }
            }
        }

        // Cloning happens only after the slots are filled, so the copy carries the new images, and
        // the template keeps its images until the next call destroys them. The clone is placed at
        // Touch_obj's position, captured at the start of the call.
        Number_Frame = Instantiate(m_objFieldNumber, Field_Hit_Pos, Quaternion.Euler(0, 0, 0)) as GameObject;
        // Fixed scale of 0.27 applied to every clone, however many digits it shows.
        Number_Frame.transform.localScale = new Vector3(0.27f, 0.27f, 0.27f);

        // Appended alongside the timer added at the start of the call, keeping the two lists
        // matched by index.
        m_Field_Number_Frame.Add(Number_Frame);
    }
}
