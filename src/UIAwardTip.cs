/*
 * Fills the award popup's two fixed slots from parallel sprite and count arrays, and its OK button
 * pops whatever panel is on top of PanelManager's stack.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows what was granted: up to two items, each with its icon and count.
/// </summary>
public class UIAwardTip : BaseView
{
    private Image[] items;
    private Text[] itemNums;
    private Button okButton;

    void Awake()
    {
        items = new Image[] { transform.Find("Item0").GetComponent<Image>(), transform.Find("Item1").GetComponent<Image>() };
        itemNums = new Text[] { transform.Find("Item0/Num").GetComponent<Text>(), transform.Find("Item1/Num").GetComponent<Text>() };
        okButton = transform.Find("OkButton").GetComponent<Button>();
        okButton.onClick.AddListener(GameController._instance.pm.CloseCurrentPanel);
    }

    public void ShowAward(int itemCount, Sprite[] sprites, int[] nums)
    {
        // Slots past itemCount are hidden: with itemCount 1 and nums {5}, Item0 shows sprites[0]
        // and "x5" and Item1 hides. A count above 2 still shows only two slots, so both arrays
        // need min(itemCount, 2) entries.
        for (int i = 0; i < items.Length; i++)
        {
            items[i].gameObject.SetActive(i < itemCount);
            if (i < itemCount)
            {
                items[i].sprite = sprites[i];
                itemNums[i].text = "x" + nums[i];
            }
        }
    }
}
