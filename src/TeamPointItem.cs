/*
 * Draws one capture point's progress. It has a fill bar for the player's team, one for the other
 * team, a percentage label and a finished marker. Init caches these widgets and blanks them.
 * UpdatePoint then fills at most one bar from a TeamPointData, depending on whether the point is
 * finished, held or contested.
 */
using Com.Data;
using UnityEngine;
using Com.Game.Data;

public class TeamPointItem
{
    public GameObject gameObject;
    private Transform transform;
    private UISprite m_spMy;
    private UISprite m_spOther;
    private UILabel m_lblRate;
    private UISprite m_spOver;

    public TeamPointItem()
    {
    }

    public void Init(GameObject go)
    {
        gameObject = go;
        transform = go.transform;

        m_spMy = transform.FindChild("ImgMyTeamRate").GetComponent<UISprite>();
        m_spOther = transform.FindChild("ImgOtherTeamRate").GetComponent<UISprite>();
        m_lblRate = transform.FindChild("LblTeamRate").GetComponent<UILabel>();
        m_spOver = transform.FindChild("ImgOver").GetComponent<UISprite>();

        // The bars start empty and the label blank until the first UpdatePoint.
        m_spMy.fillAmount = 0;
        m_spOther.fillAmount = 0;
        m_lblRate.text = "";
    }

    public void UpdatePos(Vector3 vec)
    {
        transform.localPosition = vec;
    }

    public void UpdatePoint(TeamPointData data)
    {
        // Status 1 is the finished state: the holder's bar is full and the label is blank. The
        // marker gets a different sprite for the player's own team than for the other team.
        if (data.status == 1)
        {
            m_spOver.gameObject.SetActive(true);
            m_lblRate.text = "";

            if (data.occuptTeamId == data.myTeamId)
            {
                m_spMy.fillAmount = 1;
                m_spOther.fillAmount = 0;
                m_spOver.spriteName = "panel-shengliwofang";
            }
            else
            {
                m_spMy.fillAmount = 0;
                m_spOther.fillAmount = 1;
                m_spOver.spriteName = "panel-shengli";
            }
        }
        else
        {
            m_spOver.gameObject.SetActive(false);

            // A held point shows only the holder's rate. Rates are divided by 100 for the fill, so
            // a rate of 100 fills the bar and 50 fills half.
            if (data.occuptTeamId != 0)
            {
                if (data.occuptTeamId == data.myTeamId)
                {
                    m_spMy.fillAmount = data.myRate / 100f;
                    m_spOther.fillAmount = 0;
                    m_lblRate.text = data.myRate + "%";
                }
                else
                {
                    m_spMy.fillAmount = 0;
                    m_spOther.fillAmount = data.otherRate / 100f;
                    m_lblRate.text = data.otherRate + "%";
                }
            }
            else
            {
                // With no holder, the leading team's bar is shown, and a tie goes to the player's
                // team if its rate is above 0. For example, 40 and 40 shows "40%" on the own bar,
                // and 0 and 30 shows the other bar at 0.3. A score of 0 and 0 clears both bars and
                // the label.
                if (data.myRate > 0 && data.myRate >= data.otherRate)
                {
                    m_spMy.fillAmount = data.myRate / 100f;
                    m_spOther.fillAmount = 0;
                    m_lblRate.text = data.myRate + "%";
                }
                else if (data.otherRate > data.myRate)
                {
                    m_spMy.fillAmount = 0;
                    m_spOther.fillAmount = data.otherRate / 100f;
                    m_lblRate.text = data.otherRate + "%";
                }
                else 
                {
                    m_spMy.fillAmount = 0;
                    m_spOther.fillAmount = 0;
                    m_lblRate.text = "";
                }
            }
        }
    }
}
