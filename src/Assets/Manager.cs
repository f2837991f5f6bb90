/*
 * Handles the desktop-style UI buttons. It loads other scenes by offsets from the active scene's
 * build index, quits the application, and opens a text window for a clicked file. Start keeps one
 * shared Manager reachable through Instance and sets a custom cursor. The simulation button is
 * gated by SudoAccess, which shows an error window instead when access is refused.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

[OPS.Obfuscator.Attribute.NotObfuscatedCause("Class: Obfuscation of MonoBehaviours in Unity Assemblies got deactivated by settings.")]
[OPS.Obfuscator.Attribute.NotObfuscatedCause("Namespace: Obfuscation of MonoBehaviours in Unity Assemblies got deactivated by settings.")]
public class Manager : MonoBehaviour {
    [OPS.Obfuscator.Attribute.NotObfuscatedCause("Because of your defined Field obfuscation settings.")]
    private static Manager instance;

    [OPS.Obfuscator.Attribute.NotObfuscatedCause("Because of compatibility component: Unity - Compatibility : The class is a Unity class (MonoBehaviour/...) and the setting 'Obfuscate Public unity fields' is deactivated.")]
    [OPS.Obfuscator.Attribute.NotObfuscatedCause("Because of your defined Field obfuscation settings.")]
    public Texture2D cursorSprite;
    [OPS.Obfuscator.Attribute.NotObfuscatedCause("Because of compatibility component: Unity - Compatibility : The class is a Unity class (MonoBehaviour/...) and the setting 'Obfuscate Public unity fields' is deactivated.")]
    [OPS.Obfuscator.Attribute.NotObfuscatedCause("Because of your defined Field obfuscation settings.")]
    public GameObject errorWindow;
    [OPS.Obfuscator.Attribute.NotObfuscatedCause("Because of compatibility component: Unity - Compatibility : The class is a Unity class (MonoBehaviour/...) and the setting 'Obfuscate Public unity fields' is deactivated.")]
    [OPS.Obfuscator.Attribute.NotObfuscatedCause("Because of your defined Field obfuscation settings.")]
    public GameObject txtWindow;

    [OPS.Obfuscator.Attribute.NotObfuscatedCause("Because the method might be a gui method.")]
    public void startMini_Game()
    {
        Scene m = SceneManager.GetActiveScene();
        // Loads the scene right after the active one in build order. For example, if the active
        // index is 2, the scene at index 3 loads.
        SceneManager.LoadScene(m.buildIndex + 1);
    }
    [OPS.Obfuscator.Attribute.NotObfuscatedCause("Belonging field gets skipped: Because of your defined Field obfuscation settings.")]
    public static Manager Instance {
        [OPS.Obfuscator.Attribute.NotObfuscatedCause("Belonging property gets skipped: Because of your defined Field obfuscation settings.")]
        get { return instance; }
        [OPS.Obfuscator.Attribute.NotObfuscatedCause("Because of your defined Method obfuscation settings.")]
        [OPS.Obfuscator.Attribute.NotObfuscatedCause("Belonging property gets skipped: Because of your defined Field obfuscation settings.")]
        private set { instance = value; }
    } 

    [OPS.Obfuscator.Attribute.NotObfuscatedCause("Because the method might be a gui method.")]
    public void start_Simulation()
    {
        // When access is refused, the error window is shown and moved to last sibling so it draws
        // above its siblings. The scene change is then skipped.
        if (!SudoAccess.IsGranted())
        {
            errorWindow.SetActive(true);
            errorWindow.transform.SetAsLastSibling();
            return;
        }
        Scene m = SceneManager.GetActiveScene();
        // Jumps three places ahead in build order. For example, active index 0 loads index 3.
        SceneManager.LoadScene(m.buildIndex + 3);
    }
    [OPS.Obfuscator.Attribute.NotObfuscatedCause("Because the method might be a gui method.")]
    public void shutDown()
    {
        Application.Quit();
    }

    [OPS.Obfuscator.Attribute.NotObfuscatedCause("Because of compatibility component: Unity - Compatibility : Is MonoBehaviour Method.")]
    [OPS.Obfuscator.Attribute.NotObfuscatedCause("Because of your defined Method obfuscation settings.")]
    void Start()
    {
        // A later Manager destroys its own GameObject so the first one stays registered. Destroy
        // takes effect at the end of the frame, so the cursor call below still runs for that
        // duplicate.
        if (Instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
        }

        // The hotspot at Vector2.zero is the texture's top-left corner. ForceSoftware makes Unity
        // draw the cursor itself instead of using the hardware cursor.
        Cursor.SetCursor(cursorSprite, Vector2.zero, CursorMode.ForceSoftware);
    }

    [OPS.Obfuscator.Attribute.NotObfuscatedCause("Because the method might be a gui method.")]
    public void read_file(GameObject txt_file)
    {
        // The clicked file object's first child holds a label. Its text is passed to
        // VirtualFileSystem.ReadDesktopFile.
        string content = txt_file.transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>().text;
        txtWindow.SetActive(true);
        // Moving the window to last sibling draws it above other UI under the same parent.
        txtWindow.transform.SetAsLastSibling();
        // Whatever ReadDesktopFile returns goes into the label on the text window's first child's
        // first child.
        txtWindow.transform.GetChild(0).GetChild(0).gameObject.GetComponent<TextMeshProUGUI>().text = VirtualFileSystem.ReadDesktopFile(content);
    }
}
