/*
 * Builds three slot reels from cloned sprite cells when the scene starts and starts each reel
 * spinning through its SlotGrid component. initSpinItems empties a UIGrid, fills it with one more
 * cycle of cells than names plus three extra, and lets the grid lay them out. Each spin handler
 * passes a random duration of 3.5 to 4 seconds to SlotGrid.startSlot, which animates and snaps the
 * reel. The three extra cells match SlotGrid's wrap distance of childCount - 3 cells, so wrapping
 * moves a reel by exactly one full cycle of names and lands on the same sprite order.
 */
using UnityEngine;

public class SlotController : MonoBehaviour {

    public UIGrid leftGrid;
    public UIGrid midGrid;
    public UIGrid rightGrid;
    float zeroSpinGridY = 0f;

    public GameObject spinItem;

    private string[] leftSpinItems = { "newslots_item_20", "newslots_item_21", "newslots_item_22", "newslots_item_23", "newslots_item_24" };

    private string[] midSpinItems = { "newslots_item_25", "newslots_item_26", "newslots_item_27", "newslots_item_28", "newslots_item_29", "newslots_item_30", "newslots_item_31", "newslots_item_32", "newslots_item_33" };

    private string[] rightSpinItems = { "newslots_item_25", "newslots_item_26", "newslots_item_27", "newslots_item_28", "newslots_item_29", "newslots_item_30", "newslots_item_31", "newslots_item_32", "newslots_item_33" };

    private Vector3 spinItemDefaultPosition = new Vector3(0f, -0.1224549f, -0.9999964f);
    private Vector3 spinItemDefaultScale = new Vector3(0.9124998f, 0.4625f, 1f);

    // Use this for initialization
    void Start () {
        initSpinItems(leftGrid, leftSpinItems);
        initSpinItems(midGrid, midSpinItems);
        initSpinItems(rightGrid, rightSpinItems);

        // Records the left grid's world y only after its cells have been rebuilt.
        zeroSpinGridY = leftGrid.transform.position.y;        
    }

    // Update is called once per frame
    void Update () {
	
	}

    void initSpinItems(UIGrid grid, string[] sprints)
    {
        foreach (Transform t in grid.transform)
        {
            // Destroy is deferred to frame end, so the old children are also detached below to
            // keep them out of the Reposition.
            Destroy(t.gameObject);
        }
        // Detaching right away keeps the old cells out of Reposition and the new child count, even
        // though Destroy only takes effect at frame end.
        grid.transform.DetachChildren();

        // For the five left names this makes 8 cells, named by index 0, 1, 2, 3, 4, 0, 1, 2, so
        // the last three repeat the first three.
        int total = sprints.Length + 3;
        for (int t = 0; t < total; t++)
        {
            int index = t % sprints.Length;
            GameObject obj = Instantiate(spinItem);
            obj.transform.parent = grid.transform;
            // Assigning transform.parent keeps the clone's world scale and adjusts its local
            // scale, so the template's local scale is copied back afterwards.
            obj.transform.localScale = spinItem.transform.localScale;
            UISprite sprite = obj.GetComponent<UISprite>();
            sprite.spriteName = sprints[index];            
        }
        grid.Reposition();
    } 

    public void OnSpinLeft()
    {
        SlotGrid slotGrid = leftGrid.gameObject.GetComponent<SlotGrid>();
        // Random.Range on floats includes both ends, so the spin lasts between 3.5 and 4 seconds.
        slotGrid.startSlot(3f + Random.Range(0.5f, 1f));
    }

    public void OnSpinMid()
    {
        Debug.Log("MID:" + midGrid.transform.position.x + " " + midGrid.transform.position.y);

        SlotGrid slotGrid = midGrid.gameObject.GetComponent<SlotGrid>();
        slotGrid.startSlot(3f + Random.Range(0.5f, 1f));
    }

    public void OnSpinRight()
    {
        SlotGrid slotGrid = rightGrid.gameObject.GetComponent<SlotGrid>();
        slotGrid.startSlot(3f + Random.Range(0.5f, 1f));
    }

    public void OnBack()
    {
        LevelController.GetInstance().backLastLevel();
    }
}
