/*
 * Logs in through Analytics, waits a quarter second, then loads the title screen.
 */
using System.Collections;
using UnityEngine;

public class FirstCheck : MonoBehaviour
{
    private IEnumerator Start()
    {
        Analytics.Instance.Login();

        yield return new WaitForSeconds(0.25f);

        Application.LoadLevel("TitleScreen");
    }
}
