/*
 * Image marker that starts hidden; MoveToCategory places it 75 units to the right of the given
 * position and shows it, and Hide only disables the image.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrentSubCategoryIndicator_UI : MonoBehaviour
{
    [SerializeField] private Image image;

    private void Awake()
    {
        Hide();
    }

    public void MoveToCategory(Vector2 position)
    {
        transform.position = new Vector2(position.x + 75, position.y);
        Show();
    }

    public void Hide()
    {
        image.enabled = false;
    }

    public void Show()
    {
        image.enabled = true;
    }
}
