/*
 * Shows the device position and a map of it. StartGPS starts the location service and the GPSCheck
 * coroutine. That coroutine waits until the service runs, reads the last location sample,
 * writes it to the text field, downloads a 600x600 Google Static Maps image with a marker at that
 * point, sets it as mapImage's material texture, and starts itself again two seconds later.
 * StopGps stops the service and shows a bundled car texture instead.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MainGPSsystem : MonoBehaviour
{
    [Header("Latitude , Longitude ,  Map")]
    public float lat;
    public float lon;

    private float zoomPoint;
    private LocationInfo li;

    public mapType mapSelect;
    public int scale;

    string url = "";

    public int zoom = 14;
    public int mapWidth = 700;
    public int mapHeight = 700;

    public GameObject mapImage;
    public Text location_text;

    public void StartGPS()
    {
        // Started by name so that StopGps can stop it with StopCoroutine and the same string.
        StartCoroutine("GPSCheck");
        Input.location.Start(10, 1);
            
    }
    public void StopGps()
    {
        Input.location.Stop();
        // Resources.Load finds the texture by its path under a Resources folder, without the file
        // extension.
        mapImage.GetComponent<Renderer>().material.mainTexture = Resources.Load<Texture>("PNG/remiconCar");
        StopCoroutine("GPSCheck");
    }
    IEnumerator GPSCheck()
    {
        Input.location.Start(10, 1);
        while (Input.location.status != LocationServiceStatus.Running) yield return null;
        lat = Input.location.lastData.latitude;
        lon = Input.location.lastData.longitude;

        location_text.text = lat + "   /     " + lon;

       url = "https://maps.googleapis.com/maps/api/staticmap?center="
            + lat + "," + lon
            + "&zoom=" + zoom
            + "&size=600x600"
            + "&markers=color:blue%7Clabel:C%7C"
            + lat + "," + lon
            + "&key=YOUR_GOOGLE_MAPS_API_KEY";

        WWW www = new WWW(url);
        yield return www;
        // Replaces the material's texture with one decoded from the downloaded image.
        mapImage.GetComponent<Renderer>().material.mainTexture = www.texture;

        Debug.Log("체크");

        yield return new WaitForSeconds(2);
        StartCoroutine("GPSCheck");
        yield return null;
    }

    
    public enum mapType
    {
        roadmap,
        satellite,
        hybrid, 
        terrain
    }

}
