/*
 * Scrolls a UIGrid reel upward, eases it onto a cell boundary and keeps it wrapped inside one
 * cycle of cells. startSlot sets both timers. Update then adds speedCurve's value to y each frame
 * until leftTweenTime has passed, and after that spends backDuration lerping toward the nearest
 * cell position. Whenever the offset from the start position leaves the range 0 to (childCount -
 * 3) cells, it is shifted back by that many cells. Start must have run first, because it caches
 * the grid and the start y.
 */
using UnityEngine;

public class SlotGrid : MonoBehaviour {

    private const float backDuration = 0.5f;
    UIGrid grid;
    public float leftTweenTime = 0f;
    float originalY;
    float currentTime = 0f;
    float currentBackTime = 0f;

    public AnimationCurve speedCurve;

	// Use this for initialization
	void Start () {
        grid = GetComponent<UIGrid>();
        originalY = transform.position.y;
        currentBackTime = 0f;
	}
	
	// Update is called once per frame
	void Update () {        

        if (leftTweenTime > currentTime)
        {
            // Time is normalised to 0..1 across the spin. The curve value is added straight to y
            // as a distance for this frame.
            float height = speedCurve.Evaluate(currentTime / leftTweenTime);
            transform.position = new Vector3(transform.position.x, transform.position.y + height, transform.position.z);
            currentTime += Time.deltaTime;
        }
        else if (currentBackTime > 0f)
        {
            float y = transform.position.y;
            // Adding 0.5 before truncating rounds non-negative offsets: 2.6 cells gives (int)3.1 =
            // 3.
            int num = (int)((y - originalY) / grid.cellHeight + 0.5f);

            y = originalY + num * grid.cellHeight;
            Vector3 destination = new Vector3(transform.position.x, y, transform.position.z);

            // The lerp factor grows from 0 toward 1 as currentBackTime counts down from 0.5, so
            // the pull toward the cell gets stronger.
            transform.position = Vector3.Lerp(transform.position, destination, 1f - currentBackTime / backDuration);
            currentBackTime -= Time.deltaTime;
        }

        Debug.Log("num:" + (int)((transform.position.y - originalY) / grid.cellHeight + 0.5f));

        // With 8 children and a cellHeight of 100, once the reel is more than 500 above its start
        // it drops by 500, which is exactly one cycle of names.
        if (transform.position.y > originalY + grid.cellHeight * (transform.childCount - 3))
        {
            Debug.Log("Here:" + transform.position.y + " " + grid.cellHeight + " " + transform.childCount + " " + originalY);
            transform.position = new Vector3(transform.position.x,
                transform.position.y - grid.cellHeight * (transform.childCount - 3),
                transform.position.z);
        }

        if (transform.position.y < originalY)
        {
            transform.position = new Vector3(transform.position.x,
                transform.position.y + grid.cellHeight * (transform.childCount - 3),
                transform.position.z);
        }
	}

    public void startSlot(float time)
    {
        leftTweenTime = time;
        currentTime = 0f;
        // The snap phase is armed here, but the else-if keeps it from running until the spin time
        // has been used up.
        currentBackTime = backDuration;
    }
}
