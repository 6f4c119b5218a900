using UnityEngine;

public class VungleGoldTopController : MonoBehaviour
{
    public UISprite bg;
    public UILabel label;
    public UISprite gold;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Hides the background so only the gold icon shows.
    /// </summary>
    public void setFlyMode()
    {
        bg.gameObject.SetActive(false);
        this.gold.gameObject.SetActive(true);
    }
}
