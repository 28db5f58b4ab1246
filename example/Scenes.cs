// The start's scene list: each builder makes the objects a scene of the game holds, as the scripts'
// fields need them. Plain UI fields are filled by reflection with placeholders named after the
// field; shared references are wired by hand. Art is blank, named placeholder textures.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Maps the scene names that scripts load to their builders; on a load, the engine destroys the
    /// old roots and then calls the matching builder.
    /// </summary>
    public static void Register()
    {
        SceneManager.AddScene("Splace", Splace);
        SceneManager.AddScene("Choose_Mode", ChooseModeScene);
        SceneManager.AddScene("Choose_Level", ChooseLevelScene);
        SceneManager.AddScene("Loading...", LoadingScene);
        SceneManager.AddScene("Transport mapNew", Level);
    }

    /// <summary>A root that stays inactive until it is wired and activated.</summary>
    static GameObject Root(string name, Vector3 position)
    {
        var go = new GameObject(name);
        // Deactivated before anything is added, so no component wakes until the builder calls
        // SetActive(true).
        go.SetActive(false);
        go.transform.position = position;
        return go;
    }

    static GameObject Child(Transform parent, string name, Vector3 localPosition, bool ui = false)
    {
        var go = new GameObject(name, ui ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
        // Made inactive and switched on only after parenting and placing, so it wakes at its final
        // local position and only once its parent chain is active.
        go.SetActive(false);
        go.transform.SetParent(parent);
        go.transform.localPosition = localPosition;
        go.transform.localRotation = Quaternion.identity;
        go.SetActive(true);
        return go;
    }

    static T Box<T>(GameObject go, float x, float y, float z, bool trigger = false) where T : Collider
    {
        T c = go.AddComponent<T>();
        // Size is set only for a BoxCollider; other collider types get just the trigger flag.
        c.isTrigger = trigger;
        if (c is BoxCollider box) box.size = new Vector3(x, y, z);
        return c;
    }

    /// <summary>
    /// Element types are matched exactly, so a field whose type is a subtype of one of these is
    /// left empty.
    /// </summary>
    static readonly Type[] uiTypes = { typeof(Canvas), typeof(Text), typeof(Image), typeof(RawImage), typeof(Button), typeof(Texture) };

    /// <summary>Fills each empty public UI field of the script with placeholders named after the field
    /// (arrays: two, or the size given after the field's name).</summary>
    static void Fill(MonoBehaviour script, Transform ui, params object[] sizes)
    {
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type element = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
            // Fields already set are kept, so any hand wiring must come before Fill.
            if (Array.IndexOf(uiTypes, element) < 0 || f.GetValue(script) != null) continue;
            if (!f.FieldType.IsArray)
            {
                f.SetValue(script, Placeholder(element, f.Name, ui));
                continue;
            }
            // sizes holds name and count pairs: with "Lock", 24, the Lock array gets 24 entries
            // named Lock[0] to Lock[23]. An array not named there gets two.
            int i = Array.IndexOf(sizes, f.Name);
            var items = Array.CreateInstance(element, i >= 0 ? (int)sizes[i + 1] : 2);
            for (int k = 0; k < items.Length; k++) items.SetValue(Placeholder(element, f.Name + "[" + k + "]", ui), k);
            f.SetValue(script, items);
        }
    }

    static object Placeholder(Type type, string name, Transform ui)
    {
        // A texture is a plain named object, not a component on a child.
        if (type == typeof(Texture)) return new Texture(name);
        Component c = Child(ui, name, Vector3.zero, true).AddComponent(type);
        // Placeholder canvases start disabled.
        if (c is Canvas canvas) canvas.enabled = false;
        return c;
    }

    static void Splace()
    {
        GameObject sound = Root("forSound", Vector3.zero);
        BGSound bg = sound.AddComponent<BGSound>();
        sound.AddComponent<AudioListener>();
        foreach (string field in new[] { "BackGroundSound", "BTSound", "playarea1", "ManHit", "GirlHit", "Horn", "Coin" })
            typeof(BGSound).GetField(field).SetValue(bg, Child(sound.transform, field, Vector3.zero).AddComponent<AudioSource>());

        GameObject ad = Root("Mobile_AD", Vector3.zero);
        ad.AddComponent<GogleDemo>();
        ad.AddComponent<GoogleMobileAdsDemoScript>();

        GameObject menu = Root("Menu", Vector3.zero);
        // global:: is needed because the builder method Splace hides the class of that name inside
        // Scenes.
        Fill(menu.AddComponent<global::Splace>(), menu.transform);

        // The sound and ad objects are activated before the menu, so their Awake runs first.
        sound.SetActive(true);
        ad.SetActive(true);
        menu.SetActive(true);
    }

    static void ChooseModeScene()
    {
        GameObject menu = Root("ModeMenu", Vector3.zero);
        Fill(menu.AddComponent<ChooseMode>(), menu.transform);
        menu.SetActive(true);
    }

    static void ChooseLevelScene()
    {
        GameObject menu = Root("LevelMenu", Vector3.zero);
        Fill(menu.AddComponent<Chooselevel>(), menu.transform, "Lock", 24, "StarImg", 24, "StarTex", 3);
        menu.SetActive(true);
    }

    static void LoadingScene()
    {
        GameObject screen = Root("LoadingScreen", Vector3.zero);
        Fill(screen.AddComponent<Loading>(), screen.transform);
        screen.SetActive(true);
    }
}
