/*
 * Tracks the player's wanted level as a 0-100 ratio mapped to levels 0-3. HandlerCrime raises the
 * ratio and restarts a 3-second CrimeTime. Update, which its owner must call every frame, counts
 * CrimeTime down while SeePlayer is false, then lowers the ratio by 10 per second. Update then
 * clears SeePlayer, so sightings must be reported again each frame.
 */
using UnityEngine;

public class CrimeManager
{

    public int 	CrimeNum;		// 犯罪级别 0 表示没有犯罪
    public float CrimeRatio;	// 犯罪比例 0-100

    public float CrimeTime;		// 犯罪记录时间 到时间后级别会自动减少

    public bool SeePlayer; //玩家被看到


	//---------------------
    public CrimeManager()
    {
    }

    public void Update() {

        //若玩家没有被看到 则犯罪记录时间不断减少
        if (!SeePlayer) {

            if (CrimeTime > 0) {
                CrimeTime -= Time.deltaTime;
            }
            else {
                if (CrimeRatio > 0) {

                    CrimeRatio -= Time.deltaTime*10f;

                    if (CrimeRatio <= 0) {
                        CrimeRatio = 0;
                    }
                }
            }

        }

        // Thresholds are exclusive: 5 minor offences give 25 and level 1, 7 give 35 and level 2,
        // the cap of 60 stays level 2, and 90 is level 3.
        if (CrimeRatio > 60) {
            CrimeNum = 3;
        }
        else if (CrimeRatio > 30) {
            CrimeNum = 2;
        }
        else if (CrimeRatio > 0) {
            CrimeNum = 1;
        }
        else {
            CrimeNum = 0;
        }

        SeePlayer = false;

    }

	
    /// <summary>
    /// Teacher and police victims count as InjuryPolice; the rest split by Utils.IsBoy.
    /// </summary>
    public void HandlerCrime(E_EnemyType enemyType) {
        if (enemyType == E_EnemyType.Teacher || enemyType == E_EnemyType.Police) {
            HandlerCrime(E_CrimeType.InjuryPolice);
        }
        else {
            if (Utils.IsBoy(enemyType)) {
                HandlerCrime(E_CrimeType.InjuryMan);
            }
            else {
                HandlerCrime(E_CrimeType.InjuryWoman);
            }
        }
    }

	// 添加犯罪记录
    public void HandlerCrime(E_CrimeType type) {
        switch (type) {
            case E_CrimeType.InjuryMan:
			case E_CrimeType.ProvokePolice:
                CrimeTime = 3;	//3秒内玩家的犯罪行为都会被记录
                if (CrimeRatio < 60) {
                    CrimeRatio += 5;

                    if (CrimeRatio > 60) {
                        CrimeRatio = 60;
                    }

                }
                break;
            case E_CrimeType.InjuryPolice:
			case E_CrimeType.InjuryWoman:
                CrimeTime = 3;
                // From 90, once CrimeTime has run out with the player unseen, decay reaches 0
                // after 9 seconds.
                CrimeRatio = 90;	//犯罪值为90时 被称为HOT WANTED级别
                break;
        }
    }

    public bool IsShowCrim() {
        if (CrimeRatio > 0) {
            if (SeePlayer) {
                return true;
            }
            else {

                // The countdown usually ends slightly below 0, which hides the indicator; an exact
                // 0 still shows it.
                if (CrimeTime < 0) {
                    return false;
                }
                return true;
            }
        }

        return false;
    }


    public void Reset() {
        CrimeNum = 0;
        CrimeRatio = 0;
        CrimeTime = 0;
        SeePlayer = false;
    }



}
