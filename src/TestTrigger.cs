using UnityEngine;

public class TestTrigger : MonoBehaviour {

    public bool grow;
    public float timer;
    private Vector3 origScale;
    private Vector3 targScale;

    // Update is called once per frame
    void Update()
    {
        if (grow)
        {
            timer += Time.deltaTime;
            // The timer is the lerp factor, so (1,1,1) reaches (2,2,2) in 1 second.
            transform.localScale = Vector3.Lerp(origScale, targScale, timer);
        }
        if (timer >= 1.0f)
        {
            grow = false;
        }
    }

    public void Grow()
    {
        grow = true;
        timer = 0;
        origScale = transform.localScale;
        targScale = origScale + new Vector3(1, 1, 1);
    }
}
