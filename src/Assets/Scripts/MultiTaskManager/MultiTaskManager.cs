using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using TMPro;
using UnityEngine.UI;
using System.Linq;

public class MultiTaskManager : MonoBehaviour
{
    public GameObject prefab_task;
    public List<Sprite> icons; // 인스펙터창에서 작업 스프라이트 리스트
    public GameObject open_windows; // 열린 작업들을 담을 Object
    private Dictionary<string, Sprite> iconDictionary; // 작업의 이미지와 작업 이름들을 딕셔너리에 저장 ( 작업에 맞는 이미지를 추가하기 위해서)
    public Material material;
    public void ClearList()
    {
        // Destroying backwards and immediately keeps indices valid and empties the bar before it
        // is rebuilt in the same frame.
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(transform.GetChild(i).gameObject);
        }
    }

    void Start()
    {
        // icons is indexed by enum value, so it needs one sprite per entry in enum order; window
        // names must match the enum names exactly.
        iconDictionary = System.Enum.GetValues(typeof(작업이름))
            .Cast<작업이름>()
            .ToDictionary(e => e.ToString(), e => icons[(int)e]); // 열거형에 있는 항목들을 딕셔너리로 변환함
        StartCoroutine(Sleep_Update());
    }
    private IEnumerator Sleep_Update()
    {
        ClearList();
        for (int i = 0; i < open_windows.transform.childCount; i++)
        {
            var window = open_windows.transform.GetChild(i).gameObject; // 열려져있는 작업들을 찾음
            if (window.activeSelf == false)
                continue;
            string task_name = window.name;
            if (!iconDictionary.TryGetValue(task_name, out Sprite icon)) // 딕셔너리에 이 이름이 있는지 확인 / 없다면 건너뜀
                continue;
            var new_task = Instantiate(prefab_task, transform); // 새로운 작업을 만든다.
            new_task.name = task_name; // 작업 프리펩 이름을 이름에 맞게 바꿔줌
            new_task.transform.GetChild(0).GetComponent<Image>().sprite = icon; // 이 이름안에 있는 sprite icon 를 가져와서 넣어줌
            if(new_task.name == "Txt")
            
                new_task.transform.GetChild(0).GetComponent<Image>().material = material;
            
            new_task.GetComponent<Button>().onClick.AddListener(() => focus_On_Task(new_task)); // 클릭하면 해당 작업을 최상단으로 올림
        }
        yield return new WaitForSeconds(0.2f);
        // The bar is rebuilt every 0.2 seconds, so buttons and their listeners last only until the
        // next pass.
        StartCoroutine(Sleep_Update());
    }
    public void focus_On_Task(GameObject task)
    {
        for (int i = 0; i < open_windows.transform.childCount; i++)
        {
            var window = open_windows.transform.GetChild(i);
            if (window.gameObject.name == task.name)
            {
                // The last sibling draws on top of the others.
                window.SetAsLastSibling(); // 선택 되어 있는 작업이 최상단에 보이도록 한다.
            }
        }
    }
    private enum 작업이름
    {
    Terminal,
    MiniGame,
    ErrorWindow,
    Txt
    }
}
