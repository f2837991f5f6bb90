/*
 * Fills the desktop with one icon per node of home/desktop. Awake initializes the file system
 * before Start first builds the icons, and RebuildIcons clears and redoes them. A Txt icon passes
 * itself to Manager.Instance.read_file, an Exe icon runs its program from its own directory, and
 * any other type gets no click action.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GridManagement : MonoBehaviour
{
    public GameObject icon;

    void Awake()
    {
        VirtualFileSystem.Initialize();
    }

    void Start()
    {
        RebuildIcons();
    }

    // rebuilds the desktop's icons from home/desktop
    public void RebuildIcons()
    {
        // Counts down because DestroyImmediate takes each child out at once, so rising indexes
        // would skip every other child.
        for (int i = transform.childCount - 1; i >= 0; i--)
            DestroyImmediate(transform.GetChild(i).gameObject);

        foreach (VirtualFileSystem.Node node in VirtualFileSystem.GetChildNodes("home/desktop"))
        {
            GameObject go = Instantiate(icon, transform);
            go.name = node.name;
            go.transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>().text = node.name;
            if (node.type_file == VirtualFileSystem.FileType.Txt)
                go.GetComponent<Button>().onClick.AddListener(() => Manager.Instance.read_file(go));
            else if (node.type_file == VirtualFileSystem.FileType.Exe)
                go.GetComponent<Button>().onClick.AddListener(() => Run(node));
        }
    }

    // an exe runs in its own directory, whatever the terminal's is
    void Run(VirtualFileSystem.Node exe)
    {
        VirtualFileSystem.Node terminalPath = VirtualFileSystem.current_path;
        VirtualFileSystem.current_path = exe.parent_node;
        VirtualFileSystem.RunExe(exe.name);
        VirtualFileSystem.current_path = terminalPath;
    }
}
