/*
 * Builds a level progress bar from cell prefabs loaded from Resources: red cells for completed
 * steps followed by grey cells for the rest, and the bar is resized to fit them. Each
 * UpdateProgressBar call first destroys the existing cells. The current and next level labels are
 * set separately.
 */
using Welnora.Core.Utils;
using UnityEngine;
using UnityEngine.UI;

public class ProgressBar : MonoBehaviour
{
    private const float MinWidth = 200f;
    private const float MinHeight = 115f;
    private const float CellWidth = 50f;

    public Text txtCurrentLevel;
    public Text txtNextLevel;
    public Transform CellContainer;

    private void Start()
    {
    }

    public void UpdateCurrentLevelText(string currentLevel)
    {
        txtCurrentLevel.text = currentLevel;
    }

    public void UpdateNextLevelText(string nextLevel)
    {
        txtNextLevel.text = nextLevel;
    }

    public void UpdateProgressBar(int levelSize, int levelProgress)
    {
        Init(levelSize, levelProgress);
    }

    private void Init(int levelSize, int levelProgress)
    {
        // Clears the old cells, so repeated updates never stack rows.
        Remove();

        for (var i = 0; i < levelProgress; i++)
        {
            GenerateCell("RedCell");
        }

        // For example, a size of 5 with a progress of 2 gives 2 red and 3 grey cells and a width
        // of 200 + 50 * 5 = 450. If progress exceeds size, this loop does not run and only red
        // cells are made.
        for (var i = 0; i < levelSize - levelProgress; i++)
        {
            GenerateCell("GreyCell");
        }

        ((RectTransform) transform).sizeDelta = new Vector2(MinWidth + CellWidth * levelSize, MinHeight);
    }

    private void GenerateCell(string name)
    {
        // Loads Prefabs/ProgressBar/<name> on every call, instantiates it under this transform and
        // then moves it into CellContainer.
        var cell = Instantiate(Resources.Load("Prefabs/ProgressBar/" + name), transform, false) as GameObject;
        cell.name = name;
        cell.transform.SetParent(CellContainer);
    }

    public void Remove()
    {
        // Destroys each child object of CellContainer.
        CellContainer.GetChildList().ForEach(child => Destroy(child.gameObject));
    }
}
