using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using System;


/// <summary>
/// 아이템 쿨타임은 
/// 클라이언트에 저장된 시간대로 계산하여 구해준다.
/// 딜레이 값은 서버에서 받아온 값을 기준으로 한다.
/// 
/// 아이템 쿨타임은 지역 변수로 잡아야한다. 
/// 하나의 게임안에서만 통용이 되야하며, 게임을 종료하고 다른 게임에서는 시간이 흐르지 않게 처리한다.
/// (현실 세계는 시간이 흐르지만, 게임세계에서는 시간이 흐르지 않는 컨셉)
/// </summary>


public class CItemCoolTimeManager : Singleton<CItemCoolTimeManager>
{
    /// <summary>
    /// Which of these labels shows depends on the country, day/hour by default and hour/min in the
    /// US layout.
    /// </summary>
    UILabel Label_Day;  //국가별로 화면에 뿌려지는 시간의 정렬순서를 변경한다
    UILabel Label_Hour;	//기본 Day/Hour
    UILabel Label_Min;	//미국 Hour/Min
    //---------Private---------

    float addTimeHammer;
    float addTimeSpray;
    float addTimeHold;

    /// <summary>
    /// Arrays of 4 are indexed by emItemCoolTimeType; any type value of 4 or more throws.
    /// </summary>
    int[] m_nMaxTime = new int[4];	//최대 쿨타임 초시간 등록

    //시간의 체크 유무
    int[] m_nIsCoolTime = new int[4];//0 이면 풀리는 상태 1이면 현재 쿨타임이 필요한 상태
    //시간의 체크
    int[] m_nday = new int[4];//일의 저장 
    int[] m_nhour = new int[4];//시간의 저장
    int[] m_nmin = new int[4];//분의 저장
    int[] m_nPrevmin = new int[4];//이전 1분전 시간을 저장
    int[] m_nsec = new int[4];//초의 저장
    float[] m_fBoosterPercents = new float[4];

    float[] totalSec = new float[4];

    public bool[] m_PlayCheckTime = new bool[4];	//첵 시간폼을 사용할수 있는지 없는지 체크

    float maxTime = 1.0f;
    void Awake()
    {

        for (int a = 0; a < 4; ++a)
        {
            m_nMaxTime[a] = 0;//최대 쿨타임 시간 등록
            //시간 계산용 
            m_nday[a] = 0;
            m_nhour[a] = 0;
            m_nmin[a] = 0;
            m_nPrevmin[a] = 0;
            m_nsec[a] = 0;

            m_nIsCoolTime[a] = 0;//현재 쿨타임중인가 체크 저장값
            // -1 marks that no total time has been loaded yet for this slot.
            totalSec[a] = -1.0f;//토탈시간을 구하고 값을 탑재했는지 체크 
            m_PlayCheckTime[a] = false;//초기는 체크 하지 않는다 이게 true가 되려면만지기 시작할때 부터 


        }
    }

    //totalSec
    void Set_Time(string sday, string shour, string smin)
    {
    }
    public float Get_ItemCoolTime(Map_Define.emItemCoolTimeType mType)
    {
        return totalSec[(int)mType];
    }
    public int Get_IsCoolTime(Map_Define.emItemCoolTimeType mType)
    {

        return m_nIsCoolTime[(int)mType];
    }
    /// <summary>
    /// Returns elapsed over maximum; before NewStart_ItemCoolTime sets the maximum it divides by 0
    /// and gives infinity or NaN rather than throwing.
    /// </summary>
    public float Get_CheckCoolTime(Map_Define.emItemCoolTimeType mType)	//현재 초 시간 / 풀릴 초 시간  (총 쿨타임은 최대 쿨타임을 말해)
    {

        float total = (float)totalSec[(int)mType];
        float maxTotal = (float)m_nMaxTime[(int)mType];

        float vReturn = (float)(total) / (float)(maxTotal);


        return vReturn;
    }
    /// <summary>
    /// Speeds the cooldown by the booster fraction, e.g. 0.5 at deltaTime 0.02 gives 0.03.
    /// </summary>
    public float GetBoosterTimeDelta(Map_Define.emItemCoolTimeType mType)
    {
        return Time.deltaTime + m_fBoosterPercents[(int)mType] * Time.deltaTime;
    }
    public void Stop_ItemCoolTime(int nIndex)
    {
        Map_Define.emItemCoolTimeType mType;
    }



    //체크 상태일때
    public void Pause_CheckTime(Map_Define.emItemCoolTimeType mType)
    {
        //체크 시간이 특정상황에 따라 막아야할때가 있어 사용함.
        int nIndex = (int)mType; m_PlayCheckTime[nIndex] = false;
    }
    public void Start_CheckTime()
    {//시작 될때 한번만 플레이어가 최초 실행때만 실행 시켜준다

    }
    //게임 도중 UserData는 유지하기 때문에 현재 사용하는 함수가 아님
    public void saveTimerUserData()
    {
        //시간을 가지고 있는 클라이언트 시간(현재계산된 시간)
    }

    /// <summary>
    /// Takes the maximum cooldown from the server table entry for this tool; the cast assumes item
    /// and hold-tool enums share values.
    /// </summary>
    public void  NewStart_ItemCoolTime(Map_Define.emItemCoolTimeType nType)
    {
        int nIndex = (int)nType;

        string Key = XLSCostumeData.Get_HoldToolType((Map_Define.emHoldToolType)nType);
        XLSCostumeData mSect = CPayload_MultiTable.mInstance.m_POCToolCoolTime.SafeGetSection(Key);		//딜레이 타임
        long WaitT = mSect.i_GetWaitTime();

        m_nMaxTime[nIndex] = (int)WaitT;
    }

    public void NewSet_ItemCoolTime(Map_Define.emItemCoolTimeType nType)
    {
        int nIndex = (int)nType;
    }

    //클라이언트 시간 불러오는곳
    void loadTimerUserData()
    {
        CFileManger.mcd_CostumeData.ReLad_CostumeDataTable();

        float saveTime;
        string sAnsTime;
        int a;

        string key = XLSCostumeData.Get_HoldToolType(Map_Define.emHoldToolType.EHammerTool);

        int nsavetotalA = CFileManger.mcd_CostumeData.f_COSO_GetValue("HammerTool_Save_Time");
        XLSCostumeData mSect = CPayload_MultiTable.mInstance.m_POCToolCoolTime.SafeGetSection(key);		//딜레이 타임
        long WaitT = mSect.i_GetWaitTime();

        // Saved time plus wait is padded to 14 digits and read from the right in pairs as sec,
        // min, hour and day; for example 00000000011530 gives 30 s, 15 min, 1 h, 0 d.
        saveTime = nsavetotalA + WaitT;
        sAnsTime = ((long)saveTime).ToString("D14");

        // The loop body runs once; setting a to 4 ends it.
        for (a = 0; a < 4;)
        {
            m_nsec[(int)Map_Define.emItemCoolTimeType.EHammerTool]
            = int.Parse(new String(sAnsTime.Substring(sAnsTime.Length - 2).Take(2).ToArray()));
            sAnsTime = sAnsTime.Remove(sAnsTime.Length - 2);


            m_nmin[(int)Map_Define.emItemCoolTimeType.EHammerTool]
            = int.Parse(new String(sAnsTime.Substring(sAnsTime.Length - 2).Take(2).ToArray()));
            sAnsTime = sAnsTime.Remove(sAnsTime.Length - 2);

            m_nhour[(int)Map_Define.emItemCoolTimeType.EHammerTool]
            = int.Parse(new String(sAnsTime.Substring(sAnsTime.Length - 2).Take(2).ToArray()));
            sAnsTime = sAnsTime.Remove(sAnsTime.Length - 2);

            m_nday[(int)Map_Define.emItemCoolTimeType.EHammerTool]
            = int.Parse(new String(sAnsTime.Substring(sAnsTime.Length - 2).Take(2).ToArray()));
            sAnsTime = sAnsTime.Remove(sAnsTime.Length - 2);


            a = 4; //브레이크
        }


        //freez 타임용 
        key = XLSCostumeData.Get_HoldToolType(Map_Define.emHoldToolType.EFreezTool);

        int nsavetotalB = CFileManger.mcd_CostumeData.f_COSO_GetValue("Freeze_Save_Time");
        mSect = CPayload_MultiTable.mInstance.m_POCToolCoolTime.SafeGetSection(key);		//딜레이 타임
        WaitT = mSect.i_GetWaitTime();

        saveTime = nsavetotalB + WaitT;
        sAnsTime = ((long)saveTime).ToString("D14");

        for (a = 0; a < 4;)
        {
            m_nsec[(int)Map_Define.emItemCoolTimeType.EFreezTool]
            = int.Parse(new String(sAnsTime.Substring(sAnsTime.Length - 2).Take(2).ToArray()));
            sAnsTime = sAnsTime.Remove(sAnsTime.Length - 2);


            m_nmin[(int)Map_Define.emItemCoolTimeType.EFreezTool]
            = int.Parse(new String(sAnsTime.Substring(sAnsTime.Length - 2).Take(2).ToArray()));
            sAnsTime = sAnsTime.Remove(sAnsTime.Length - 2);

            m_nhour[(int)Map_Define.emItemCoolTimeType.EFreezTool]
            = int.Parse(new String(sAnsTime.Substring(sAnsTime.Length - 2).Take(2).ToArray()));
            sAnsTime = sAnsTime.Remove(sAnsTime.Length - 2);

            m_nday[(int)Map_Define.emItemCoolTimeType.EFreezTool]
            = int.Parse(new String(sAnsTime.Substring(sAnsTime.Length - 2).Take(2).ToArray()));
            sAnsTime = sAnsTime.Remove(sAnsTime.Length - 2);


            a = 4; //브레이크
        }

        //spray 타임용
        key = XLSCostumeData.Get_HoldToolType(Map_Define.emHoldToolType.ESprayTool);

        int nsavetotalC = CFileManger.mcd_CostumeData.f_COSO_GetValue("SprayTool_Save_Time");
        mSect = CPayload_MultiTable.mInstance.m_POCToolCoolTime.SafeGetSection(key);		//딜레이 타임
        WaitT = mSect.i_GetWaitTime();

        saveTime = nsavetotalC + WaitT;
        sAnsTime = ((long)saveTime).ToString("D14");

        for (a = 0; a < 4;)
        {
            m_nsec[(int)Map_Define.emItemCoolTimeType.ESprayTool]
            = int.Parse(new String(sAnsTime.Substring(sAnsTime.Length - 2).Take(2).ToArray()));
            sAnsTime = sAnsTime.Remove(sAnsTime.Length - 2);


            m_nmin[(int)Map_Define.emItemCoolTimeType.ESprayTool]
            = int.Parse(new String(sAnsTime.Substring(sAnsTime.Length - 2).Take(2).ToArray()));
            sAnsTime = sAnsTime.Remove(sAnsTime.Length - 2);

            m_nhour[(int)Map_Define.emItemCoolTimeType.ESprayTool]
            = int.Parse(new String(sAnsTime.Substring(sAnsTime.Length - 2).Take(2).ToArray()));
            sAnsTime = sAnsTime.Remove(sAnsTime.Length - 2);

            m_nday[(int)Map_Define.emItemCoolTimeType.ESprayTool]
            = int.Parse(new String(sAnsTime.Substring(sAnsTime.Length - 2).Take(2).ToArray()));
            sAnsTime = sAnsTime.Remove(sAnsTime.Length - 2);


            a = 4; //브레이크
        }
    }

    //현재 클라이언트 시간
    int getNowTime()
    {

        // Seconds since the Unix epoch; casting to int overflows after 2^31 seconds.
        double secondsValue = (System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds;
        int nReturnValue = (int)secondsValue;

        return nReturnValue;

    }


    public void Show_GameCooltime()
    {
    }

    void endApplication(bool isJustStop)
    {
    }


    void OnApplicationQuit()
    {
    }


    protected override void OnDestroy()
    {
    }

    public void DestoryObj()
    {

        Destroy(gameObject);
    }

}
