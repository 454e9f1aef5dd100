/*
 * Slides an info panel's image in from the left and back out, running only one of two coroutines
 * at a time. InfoMenu_Start stops any slide-out, shows the panel, close arrow and image, then
 * starts ImageMove. InfoMenu_Stop stops the slide-in, hides the arrow and starts ImageBack, which
 * hides the panel and image once the image is parked on the left.
 */
using UnityEngine;
using System.Collections;

public class InfoMenu_UI : MonoBehaviour
{

    public GameObject menuPanel;
    public GameObject closeArrow;
    public GameObject image;
    private float speed_float;
    private Vector3 imageRect = new Vector3();
    private float touchspeed = 1;

    // Use this for initialization
    void Start()
    {
        menuPanel.SetActive(false);
        image.SetActive(false);
        imageRect = image.GetComponent<RectTransform>().localPosition;
        imageRect = new Vector3(-630f, 0f, 0f);
        speed_float = 2.4f;
    }

    public void InfoMenu_Start()
    {
        StopCoroutine("ImageBack");
        menuPanel.SetActive(true);
        closeArrow.SetActive(true);
        image.SetActive(true);
        StartCoroutine("ImageMove");
    }

    public void InfoMenu_Stop()
    {
        StopCoroutine("ImageMove");
        closeArrow.SetActive(false);
        StartCoroutine("ImageBack");
    }

    private IEnumerator ImageMove()
    {
        while (true)
        {
            imageRect = image.GetComponent<RectTransform>().localPosition;
            float waitTime = 0f;
            // Each pass moves the image right by speed_float + 1 = 3.4 along this object's right
            // axis until its local x reaches -105. It then snaps to -100 and the coroutine stops
            // itself.
            if (imageRect.x < -100 - 5f)
            {
                image.transform.position += transform.right * (speed_float + 1);
                yield return new WaitForSeconds(waitTime);
            }
            else
            {
                image.transform.localPosition = new Vector3(-105f + 5f, 0f, 0f);
                StopCoroutine("ImageMove");
                yield return null;
            }
        }
    }

    private IEnumerator ImageBack()
    {
        while (true)
        {
            imageRect = image.GetComponent<RectTransform>().localPosition;
            float waitTime = 0f;
            // Each pass moves the image left by 3.9 while its local x is above -631. It then parks
            // at -630 and the panel and image are hidden, so the next InfoMenu_Start begins from
            // the same spot.
            if (imageRect.x > -630f - 1)
            {
                image.transform.position -= transform.right * (speed_float + 1.5f);
                yield return new WaitForSeconds(waitTime);
            }
            else
            {
                image.transform.localPosition = new Vector3(-630f, 0f, 0f);
                menuPanel.SetActive(false);
                image.SetActive(false);
                StopCoroutine("ImageBack");
                yield return null;
            }
        }
    }
}
