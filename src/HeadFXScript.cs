/*
 * Counts global HP-loss events down from 8, showing the sweat effect once the count drops below 7
 * and hiding both sweat and sleep effects at zero.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HeadFXScript : MonoBehaviour
{
    public GameObject m_FxSleep;
    public GameObject m_FxSweat;

    int hp = 8;
    // Start is called before the first frame update
    void Start()
    {
        hp = 8;
        GlobalEvents.OnHPLossEvent += HandleHPLoss;
    }

    void OnDestroy()
    {
        // Unsubscribing stops the static event from calling into a destroyed object.
        GlobalEvents.OnHPLossEvent -= HandleHPLoss;
    }

    void HandleHPLoss()
    {
        hp--;
        // Starting from 8, the second loss (hp 6) is the first to show sweat.
        if(hp < 7)
        {
            m_FxSweat.gameObject.SetActive(true);
        }
        if(hp == 0)
        {
            m_FxSweat.gameObject.SetActive(false);
            m_FxSleep.gameObject.SetActive(false);
        }
    }
}
