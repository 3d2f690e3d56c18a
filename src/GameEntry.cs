/*
 * Drives the main map screen. Start places mission buttons according to tutorial progress, opens
 * at most one sales popup and sets up the side buttons; public handlers wired to buttons either
 * load a scene through LevelController or instantiate a popup that holds a back-reference to this
 * component. GenerateStory keeps each shown mission's map position in
 * playerConfiguration.missionInfoList so it reappears at the same spot. Gift packages count as
 * bought through PlayerPrefs keys "offer_gift_package_pay_done_N", and packages already offered
 * after a failure are tracked as name tags in failOfferGift. Update runs a press-and-hold timer
 * that grants a resource gift.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GameEntry : MonoBehaviour
{
    public bool debugMission = false;
    public GameObject mapButton;
    public Transform mapButtonPanel;
    public GameObject killAllMapButton;
    public GameObject protectMapButton;
    public GameObject bossMapButton;
    public GameObject timeLimitMapButton;
    public GameObject debugMissionGameObject;
    public Transform debugMapButtonPanel;
    public GameObject missionInfoObject;
    public Transform missionInfoParent;
    public TopBarLogic topBarLogic;
    public NewWeaponNotification newWeaponNotification;
    public GameObject spinnerBtn;
    public GameObject bankBtn;
    public GameObject tvBtn;
    public GameObject goldenBarBtn;
    /// <summary>
    /// Seconds that startOpenTimer must stay set in Update before OpenGiftDialog runs;
    /// OnPressRateBtn starts the count and OnReleaseRateBtn cancels it.
    /// </summary>
    private const float OpenTrigger = 4f;
    public bool canGoBack;
    public GameObject clickMask;
    public GameObject fromFirstLoadObject;
    public GameObject vungleButton;
    public GameObject vungleGold;
    public GameObject vungleGoldFlyObject;
    public GameObject vungleGoldWord;
    public GameObject topBarGoldObject;
    public GameObject topBarCashObject;
    public GameObject spinnerNewSignObject;
    public GameObject ratePopupObject;
    public GameObject specialOffObject;
    public Transform specialOffParent;
    public GameObject specialOffBtn;
    public GameObject dailyTaskObject;
    public GameObject dailyTaskBtn;
    public GameObject onlineRewardObject;
    public GameObject onlineRewardBtn;
    public GameObject failRecommendObject;
    public GameObject luckOfMoneyGameObject;
    public GameObject endlessSniperMissionGameObject;
    public GameObject profilePanel;
    public GameObject onemaoGiftPanel;
    public GameObject bigGiftPanel;
    public GameObject commendweaponPanel;
    public GameObject btnonemao;
    public GameObject btnBigGift;
    public GameObject btnSpecialOff;
    public GameObject panelHint;
    /// <summary>
    /// Exclusive upper bound of the offer rolls: Random.Range(0, 100) yields 0..99, so "random &gt;
    /// 30" lets 31 of 100 rolls through and "random &lt; 30" lets 30 through.
    /// </summary>
    private const int MAX_DIS = 100;
    /// <summary>
    /// Seconds accumulated while the rate button is held; it is reset to 0 on press, on release and
    /// when the gift fires.
    /// </summary>
    private float giftOpenTimer = 0f;
    private bool isOpenSuccess = false;

    private bool startOpenTimer = false;

    private static bool isShowAd = true;

    /// <summary>
    /// Arrays cannot grow, so the saved list is copied, extended and written back as a new array.
    /// missionInfoList must not be null, since the List constructor throws on null; GenerateStory
    /// calls RefreshMissionPosition first. Entries are not de-duplicated, and the change is
    /// persisted only by the save() at the end of GenerateStory.
    /// </summary>
    private void AddMissionPosition(int index , Vector2 position)
    {
        Debug.Log("AddMissionPosition :" + index);
        List<PlayerConfiguration.MissionInfo> list = new List<PlayerConfiguration.MissionInfo>(GameZomSetting.GetInstance().playerConfiguration.missionInfoList);
        PlayerConfiguration.MissionInfo mi = new PlayerConfiguration.MissionInfo
        {
            index = index,
            x = position.x,
            y = position.y
        };
        list.Add(mi);
        GameZomSetting.GetInstance().playerConfiguration.missionInfoList = list.ToArray();
    }

    /// <summary>
    /// Auto-opens the special offer once: the 360 s gate (six minutes of real time since
    /// firstLoadTime) must pass, then a completecntbyMpFive of exactly 1 is advanced to 2 so later
    /// calls skip it. Any value of 1 or more keeps btnSpecialOff visible through CheckGiftBtnShow.
    /// </summary>
    public void checkOfferGift(){
        float timeSinceFirstLoad = Time.realtimeSinceStartup - GameZomSetting.firstLoadTime;
        if(timeSinceFirstLoad < 360f){
            return;
        }
        if(GameZomSetting.GetInstance().completecntbyMpFive == 1){
            GameZomSetting.GetInstance().completecntbyMpFive = 2;
            OnSpecialOff();
        }
    }

    /// <summary>
    /// The roll is drawn before the time gate, and only values 0..30 continue. Returns true only
    /// when OnOfferWeapon actually activated the weapon dialog.
    /// </summary>
    public bool OnLevelHardOfferWeapon(){
        int random = UnityEngine.Random.Range(0,MAX_DIS);
        float timeSinceFirstLoad = Time.realtimeSinceStartup - GameZomSetting.firstLoadTime;
        if(timeSinceFirstLoad < 360f){
            return false;
        }
        if(random > 30){
            return false;
        }
        int bill_id = CheckLevelHardWeaponGiftId();
        if(bill_id == -1){
            return false;
        }
        return OnOfferWeapon(bill_id);
    }

    /// <summary>
    /// Collects the unbought packages among 3, 4 and 5; PlayerPrefs.GetInt returns 0 for a missing
    /// key, so a package never bought counts as open. Example: with only 4 bought, the list is {3,
    /// 5}, Range(0, 2) picks slot 0 or 1, and the result is 3 or 5. Returns -1 when all three are
    /// bought.
    /// </summary>
    private int CheckLevelHardWeaponGiftId(){
        List<int> itemList = new List<int>();
        for(int i = 3; i <= 5 ; ++i){
            string key = "offer_gift_package_pay_done_" + i;
            int isDone = PlayerPrefs.GetInt(key);
            if(isDone == 0){
                itemList.Add(i);
            }
        }
        int pick = -1;
        if(itemList.Count == 0){
            return pick;
        }
        pick = UnityEngine.Random.Range(0,itemList.Count);
        int bill_id = itemList[pick];
        return bill_id;
    }

    /// <summary>
    /// Package 6 is added without reading its key, so the list holds at least one entry; 2 to 5
    /// join only while unbought. Example: with 2 and 5 bought, the list is {3, 4, 6} and each has a
    /// one-in-three chance.
    /// </summary>
    private int CheckFailWeaponGiftId(){
        List<int> itemList = new List<int>();
        for(int i=2 ; i<= 6 ; ++i){
            string key = "offer_gift_package_pay_done_" + i;
            if(i == 6){
                itemList.Add(i);
            }else{
                int isDone = PlayerPrefs.GetInt(key);
                if(isDone == 0){
                    itemList.Add(i);
                }
            }
        }
        int pick = UnityEngine.Random.Range(0,itemList.Count);
        int bill_id = itemList[pick];
        return bill_id;
    }

    /// <summary>
    /// Maps billing ids 2 to 5 onto the weapon ids that OnOfferWeapon looks up; every other id, 6
    /// included, gives -1.
    /// </summary>
    private int GetWeaponIdByBillingId(int _billing_id){
        int _weapon_id = -1;
        if(_billing_id == 3){
            _weapon_id = 20012;
        }else if(_billing_id == 2){
            _weapon_id = 20016;
        }else if(_billing_id == 4){
            _weapon_id = 20014;
        }else if(_billing_id == 5){
            _weapon_id = 20006;
        }
        return _weapon_id;
    }
    /// <summary>
    /// Appends the package's tag to failOfferGift without a separator and persists the whole
    /// string, so GetOfferGiftBillingId sees the package as offered on later runs too. Ids outside
    /// 2..6 add nothing, but the string is still written.
    /// </summary>
    private void SaveOfferWeaponId(int _bill_id){
        if(_bill_id == 2){
            GameZomSetting.GetInstance().failOfferGift += "P90";
        }else if(_bill_id == 3){
            GameZomSetting.GetInstance().failOfferGift += "M4";
        }else if(_bill_id == 4){
            GameZomSetting.GetInstance().failOfferGift += "M249";
        }else if(_bill_id == 5){
            GameZomSetting.GetInstance().failOfferGift += "yangdao";
        }else if(_bill_id == 6){
            GameZomSetting.GetInstance().failOfferGift += "BigGift";
        }
        PlayerPrefs.SetString("fail_offer_gift_name" , GameZomSetting.GetInstance().failOfferGift);
    }
    /// <summary>
    /// Returns the first package, in the fixed order 2, 3, 4, 5, 6, whose tag is absent from
    /// failOfferGift, which must not be null. Example: "P90M4" gives 4; once all five tags are
    /// present the result is -1.
    /// </summary>
    private int GetOfferGiftBillingId(){
        string str = GameZomSetting.GetInstance().failOfferGift;
        if(str.Contains("P90") == false){
            return 2;
        }else if(str.Contains("M4") == false){
            return 3;
        }else if(str.Contains("M249") == false){
            return 4;
        }else if(str.Contains("yangdao") == false){
            return 5;
        }else if(str.Contains("BigGift") == false){
            return 6;
        }else{
            return -1;
        }
    }

    /// <summary>
    /// Package 6 opens the big gift panel and others go through OnOfferWeapon; failTimes is cleared
    /// in both branches, even when OnOfferWeapon shows nothing because the weapon is owned or the
    /// package bought.
    /// </summary>
    private void processFailRecommend(int _offer_id){
        if(_offer_id == -1){
            return;
        }else if(_offer_id == 6){
            OnGiftBig();
            GameZomSetting.GetInstance().failTimes = 0;
        }else{
            OnOfferWeapon(_offer_id);
            GameZomSetting.GetInstance().failTimes = 0;
        }
    }

    /// <summary>
    /// Requires finished tutorials, the 360 s gate and at least one recorded failure. Each package
    /// is first offered once in fixed order and tagged as offered whether or not a dialog appeared;
    /// once all five are tagged, a roll of 0..29 offers a random open package without tagging it. A
    /// true result makes Start skip checkOfferGift.
    /// </summary>
    public bool checkFailRecommend(){
        if(GameZomSetting.GetInstance().isTutorialsOver == false){
            return false;
        }
        float timeSinceFirstLoad = Time.realtimeSinceStartup - GameZomSetting.firstLoadTime;
        if(timeSinceFirstLoad < 360f){
            return false;
        }
        if(GameZomSetting.GetInstance().failTimes >= 1){
            int _offer_id = GetOfferGiftBillingId();
            if(_offer_id != -1){
                processFailRecommend(_offer_id);
                SaveOfferWeaponId(_offer_id);
                return true;
            }
            int random = UnityEngine.Random.Range(0,MAX_DIS);
            if(random < 30){
                int _bill_id = CheckFailWeaponGiftId();
                if(_bill_id == -1){
                    return false;
                }
                processFailRecommend(_bill_id);
                return true;
            }
        }
        return false;
    }

    void ClickMore()
    {

    }

    /// <summary>
    /// Sends the analytics event only while no level load is in progress.
    /// </summary>
    void ClickPlay()
    {
        if (!Application.isLoadingLevel)
        {
            ThirdPartUtil.GoogleAnalyticsEvent("UI", "Click UI", "Play", 0);
        }
    }

    void ClickRate()
    {
        if (!isOpenSuccess)
        {
        }
    }


    /// <summary>
    /// Lays out one debug button per mission in two columns: x alternates -100 and 100, and y = -(i
    /// / 2 - 3) * 30 with integer division, so i 0 and 1 sit at 90, i 2 and 3 at 60, and i 6 at 0.
    /// </summary>
    public void generateDebugStory()
    {
        StaticMissionContent.Mission[] missions = GameZomSetting.GetInstance().staticMissionContent.missions;

        int i = 0;
        foreach (StaticMissionContent.Mission mission in missions)
        {
            Vector3 position = new Vector3(((i % 2) * 2 - 1) * 100, -(i / 2 - 3) * 30, -1);
            GameObject instance = Instantiate(mapButton) as GameObject;
            instance.GetComponent<DebugMapButton>().missionIndex = i;
            instance.transform.parent = debugMapButtonPanel;
            instance.transform.localPosition = position;
            instance.transform.localScale = new Vector3(1, 1, 1);
            ++i;
        }
    }

    /// <summary>
    /// Indices 0 and 1 are used by the two single-button layouts in Start, so the count and the
    /// first fill start at 2. The slot count num = 2 + completed / missionPrecess.Length * 4,
    /// truncated, with the full length as divisor. Example: length 50 and 10 completed give 0.8, so
    /// num is 2, then raised to 3 because at least 4 are completed; no completions give 1; length
    /// 20 with 15 completed gives 5.
    /// </summary>
    public void GenerateStory()
    {
        RefreshMissionPosition();
        bool[] missionPrecess = GameZomSetting.GetInstance().playerConfiguration.missionPrecess;
        int completeNum = 0;
        for (int i = 2; i < missionPrecess.Length; ++i)
        {
            if (missionPrecess[i])
                completeNum++;
        }
        int num = 2 + (int)(((float)completeNum / missionPrecess.Length) * 4);
        if (completeNum == 0)
            num = 1;
        if (completeNum >= 4 && num <= 3)
        {
            num = 3;
        }

        Debug.Log("num:" + num);
        //Generate New Items
        int[] missionIndex;
        // Slots still -1 after the next loop are filled from saved or random missions further
        // down.
        missionIndex = new int[num];
        for (int i = 0; i < num; ++i)
        {
            missionIndex[i] = -1;
        }
        int index = 0;
        // Fills slots with the lowest unfinished indices in ascending order and stops once all num
        // slots are taken.
        for (int i = 2; i < missionPrecess.Length; ++i)
        {

            if (missionPrecess[i] == false)
            {
                missionIndex[index++] = i;
                if (index >= num)
                    break;
            }
        }

        for (int i = 0; i < num; ++i)
        {
            if (missionIndex[i] < 0)
            {
                bool foundSavedMission = false;
                // The scan does not break, so the slot ends up with the last saved mission whose
                // index no slot yet holds; after assignment the slot's own value also counts as
                // held, so later entries with that index are skipped.
                foreach (PlayerConfiguration.MissionInfo mi in GameZomSetting.GetInstance().playerConfiguration.missionInfoList)
                {
                    bool isUnused = true;
                    for (int j = 0; j < num; ++j)
                    {
                        if (missionIndex[j] == mi.index && missionIndex[j] > 0)
                        {
                            isUnused = false;
                        }
                    }
                    if (isUnused)
                    {
                        missionIndex[i] = mi.index;
                        foundSavedMission = true;
                    }
                }
                // With no saved mission to reuse, a random index that no other slot holds is drawn.
                if (!foundSavedMission)
                {
                    bool isDuplicate = false;
                    do
                    {
                        // Range's int upper bound is exclusive, so draws fall in 100..144.
                        missionIndex[i] = UnityEngine.Random.Range(100, 145);
                        isDuplicate = false;
                        for (int j = 0; j < num; ++j)
                        {
                            if (j != i && missionIndex[j] == missionIndex[i])
                            {
                                isDuplicate = true;
                            }
                        }
                    }
                    while (isDuplicate);
                }
            }
        }

        for (int i = 0; i < num; ++i)
        {
            // GetMissionPosition returns zero when nothing is saved, so an x of 0 means "no
            // position yet"; a stored x of exactly 0 is treated the same. The fallback
            // list_missionPos is indexed by slot, not mission, and must hold at least num entries.
            Vector2 position = GetMissionPosition(missionIndex[i]);
            if (position.x == 0)
            {
                position = GameZomSetting.GetInstance().list_missionPos[i];
                AddMissionPosition(missionIndex[i], position);
            }
            Debug.Log("missionIndex[i]:" + missionIndex[i]);
            // missionIndex values index the static missions array directly and must lie inside it.
            StaticMissionContent.Mission mission = GameZomSetting.GetInstance().staticMissionContent.missions[missionIndex[i]];
            GameObject instance = null;
            {
                // mission.type must be one of these four strings; any other leaves instance null
                // and the next line throws.
                if (mission.type == "boss")
                    instance = Instantiate(bossMapButton) as GameObject;
                if (mission.type == "killAll")
                    instance = Instantiate(killAllMapButton) as GameObject;
                if (mission.type == "protect")
                    instance = Instantiate(protectMapButton) as GameObject;
                if (mission.type == "timeLimit")
                    instance = Instantiate(timeLimitMapButton) as GameObject;
            }
            instance.transform.parent = mapButtonPanel;
            instance.transform.localScale = Vector3.one;
            instance.transform.localRotation = Quaternion.identity;
            instance.transform.localPosition = new Vector3(position.x, position.y, -1);
            instance.GetComponent<MapButton>().missionIndex = missionIndex[i];
            instance.SetActive(true);
        }

        // The save persists any positions AddMissionPosition appended above.
        spinnerBtn.SetActive(true);
        GameZomSetting.GetInstance().save();
    }

    /// <summary>
    /// Also replaces a null saved list with an empty array before scanning. Returns Vector2.zero
    /// when no entry matches, which GenerateStory reads as "no saved position".
    /// </summary>
    private Vector2 GetMissionPosition(int index)
    {
        if (GameZomSetting.GetInstance().playerConfiguration.missionInfoList == null)
        {
            GameZomSetting.GetInstance().playerConfiguration.missionInfoList = new PlayerConfiguration.MissionInfo[0];
        }
        foreach (PlayerConfiguration.MissionInfo mi in GameZomSetting.GetInstance().playerConfiguration.missionInfoList)
        {
            if (mi.index == index)
                return new Vector2(mi.x, mi.y);
        }
        return Vector2.zero;
    }

    /// <summary>
    /// Type 5 selects the big gift panel; 0 and every other value fall back to onemaoGiftPanel.
    /// </summary>
    private GameObject GetGiftObject(int _type) {
        if (_type == 0) {
            return onemaoGiftPanel;
        }else if (_type == 5) {
            return bigGiftPanel;
        }
        return onemaoGiftPanel;
    }

    /// <summary>
    /// The static dialog type is set before the panel is activated; the back-reference is assigned
    /// only when the panel carries a GiftDialogController.
    /// </summary>
    private void InitGiftPackage(int _type){
        GiftDialogController.SetDialogType(_type);
        GameObject panel = GetGiftObject(_type);
        panel.SetActive(true);
        GiftDialogController ctrl = panel.GetComponent<GiftDialogController>();
        if(ctrl != null) {
            ctrl.curGameEntry = this;
        }
    }

    /// <summary>
    /// Does nothing once package 1 is recorded as paid.
    /// </summary>
    public void OnGiftOneMao() {
        int isDone = PlayerPrefs.GetInt("offer_gift_package_pay_done_" + 1);
        if(isDone == 1) {
            return;
        }
        InitGiftPackage(0);
    }

    public void OnGiftBig() {
        InitGiftPackage(5);
    }

    /// <summary>
    /// Uses the same threshold of 1 that CheckGiftBtnShow uses to show btnSpecialOff.
    /// </summary>
    public void OnGiftSpecialOff() {
        if(GameZomSetting.GetInstance().completecntbyMpFive >= 1) {
            OnSpecialOff();
        }
    }

    public void OnAnnouncement() {
        // Loaded from Resources by path at runtime rather than through an inspector reference like
        // the other popups.
        UnityEngine.Object prefab = Resources.Load("Gift/Announcement");
        GameObject instance = Instantiate(prefab) as GameObject;
        instance.transform.parent = specialOffParent;
        instance.transform.localPosition = new Vector3(0,0,-140);
        instance.transform.localScale = new Vector3(1,1,1);
    }

    public void OnMoreGame()
    {

    }
    public void OnSalesOffPayment()
    {
        ShowPanelHint();
    }

    void onIvySalesPaymentSuccess(int billingId) {
    }
    public void OnLoginThreeSixZero()
    {

    }

    /// <summary>
    /// Any non-zero stored value counts as done; a missing key reads as 0 and so as not done.
    /// </summary>
    private bool IsWeaponOfferDone(int _bill_id) {
        string key = "offer_gift_package_pay_done_" + _bill_id;
        int isDone = PlayerPrefs.GetInt(key);
        if (isDone == 0){
            return false;
        }
        return true;
    }

    /// <summary>
    /// Three gates in order: package already bought, weapon already owned, then an unmapped billing
    /// id. The weapon id is handed to CommendWeaponDialogCtrl statically before the panel is
    /// activated. True means the dialog was shown.
    /// </summary>
    private bool OnOfferWeapon(int _bill_id) {
        if(IsWeaponOfferDone(_bill_id)) {
            return false;
        }
        int weapon_id = GetWeaponIdByBillingId(_bill_id);
        UserWeapon w = GameZomSetting.GetInstance().weaponWithId("" + weapon_id);
        if (w.hasWeapon()){
            return false;
        }
        if(weapon_id != -1) {
            CommendWeaponDialogCtrl.SetWeaponId(weapon_id);
            commendweaponPanel.SetActive(true);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Scene changes go through LevelController; most button handlers below also call
    /// topBarLogic.showLoading right after starting the load.
    /// </summary>
    public void OnCasinoTable()
    {
        LevelController.GetInstance().loadLevel("CasinoTable");
    }

    /// <summary>
    /// Each popup gets its back-reference before updateData, so updateData can already reach this
    /// component.
    /// </summary>
    public void OnDailyTasks()
    {
        GameObject instance = Instantiate(dailyTaskObject) as GameObject;
        instance.transform.parent = specialOffParent;
        instance.transform.localPosition = new Vector3(0, 0, -140);
        instance.transform.localScale = new Vector3(1, 1, 1);
        instance.GetComponent<DailyTaskViewController>().gameEntry = this;
        instance.GetComponent<DailyTaskViewController>().updateData();
        instance.SetActive(true);
    }

    /// <summary>
    /// The hint is placed at z -160, in front of the -140 used by the other popups along the z
    /// axis.
    /// </summary>
    public void ShowPanelHint(){
        GameObject instance = Instantiate(panelHint) as GameObject;
        instance.transform.parent = specialOffParent;
        instance.transform.localScale = new Vector3(1, 1, 1);
        instance.transform.localPosition = new Vector3(0, 0, -160);
    }

    /// <summary>
    /// Toggles the debug mission panel's visibility together with the flag.
    /// </summary>
    public void OnDebug()
    {
        debugMission = !debugMission;
        if (debugMission)
        {
            debugMissionGameObject.SetActive(true);
        }
        else
        {
            debugMissionGameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Wipes and reloads the settings before leaving the scene, so the level that comes next reads
    /// the reset data.
    /// </summary>
    public void OnDebugReset()
    {
        GameZomSetting.GetInstance().reset();
        GameZomSetting.GetInstance().refreshGameSetting();
        LevelController.GetInstance().backLastLevel();
    }

    /// <summary>
    /// Parented under missionInfoParent like the mission info popup and not activated explicitly,
    /// so it appears only if the prefab is active.
    /// </summary>
    public void OnEndlessSniper()
    {
        Debug.Log("OnEndlessSniper");
        GameObject instance = Instantiate(endlessSniperMissionGameObject) as GameObject;
        instance.transform.parent = missionInfoParent;
        instance.transform.localPosition = new Vector3(0, 0, -140);
        instance.transform.localScale = new Vector3(1, 1, 1);
        instance.GetComponent<EndlessSniperMissionViewController>().gameEntry = this;
        instance.GetComponent<EndlessSniperMissionViewController>().updateData();
    }

    public void OnEquipManager()
    {
        LevelController.GetInstance().loadLevelAsync("Equip");
        topBarLogic.showLoading();
    }

    public void OnOnlineRewards()
    {
        GameObject instance = Instantiate(onlineRewardObject) as GameObject;
        instance.transform.parent = specialOffParent;
        instance.transform.localPosition = new Vector3(0, 0, -140);
        instance.transform.localScale = new Vector3(1, 1, 1);
        instance.GetComponent<OnlineRewardsViewController>().topBarLogic = topBarLogic;
        instance.GetComponent<OnlineRewardsViewController>().gameEntry = this;
        instance.GetComponent<OnlineRewardsViewController>().updateData();
        instance.SetActive(true);
    }

    /// <summary>
    /// Refreshes the side buttons first, then the top bar's resource display.
    /// </summary>
    public void OnPaySuccess()
    {
        updateData();
        topBarLogic.updateUserInfo();
    }
    /// <summary>
    /// Starts the hold timer that Update advances; isOpenSuccess is cleared and read only by
    /// ClickRate.
    /// </summary>
    private void OnPressRateBtn()
    {
        startOpenTimer = true;
        giftOpenTimer = 0;
        isOpenSuccess = false;
    }

    public void OnProfile()
    {
        profilePanel.SetActive(true);
    }

    /// <summary>
    /// transmitObject is set before the load so it is in place when the shop scene starts; the
    /// bankSource value records which entry point was used, MAP in OnPushToBankMap. The two
    /// luck-of-money variants leave bankSource unchanged and differ only in the "bank" or
    /// "bank_cash" tag.
    /// </summary>
    public void OnPushToBank()
    {
        GameZomSetting.GetInstance().bankSource = GameZomSetting.BANK_SOURCE.BOTTOMPANEL;
        LevelController.GetInstance().transmitObject = "bank";
        LevelController.GetInstance().loadLevel("shop");
        topBarLogic.showLoading();
    }

    public void OnPushToBankLuckOfMoney()
    {
        LevelController.GetInstance().transmitObject = "bank";
        LevelController.GetInstance().loadLevel("shop");
        topBarLogic.showLoading();
    }

    public void OnPushToBankLuckOfMoneyCash()
    {
        LevelController.GetInstance().transmitObject = "bank_cash";
        LevelController.GetInstance().loadLevel("shop");
        topBarLogic.showLoading();
    }

    public void OnPushToBankMap()
    {
        GameZomSetting.GetInstance().bankSource = GameZomSetting.BANK_SOURCE.MAP;
        LevelController.GetInstance().transmitObject = "bank";
        LevelController.GetInstance().loadLevel("shop");
        topBarLogic.showLoading();
    }
    private void OnReleaseRateBtn()
    {
        startOpenTimer = false;
        giftOpenTimer = 0;
    }

    public void OnShop()
    {
        LevelController.GetInstance().loadLevelAsync("shop");
        topBarLogic.showLoading();
    }

    /// <summary>
    /// LevelController.nextMission is set before the info popup opens, so a start from that popup
    /// uses this mission; the "_C" suffix renames the clone.
    /// </summary>
    public void OnShowMissionInfo(int index)
    {
        StaticMissionContent.Mission mission = GameZomSetting.GetInstance().staticMissionContent.missions[index];
        LevelController.nextMission = mission;
        GameObject instance = Instantiate(missionInfoObject) as GameObject;
        instance.name = missionInfoObject.name + "_C";
        instance.transform.parent = missionInfoParent;
        instance.transform.localScale = new Vector3(1, 1, 1);
        instance.transform.localPosition = new Vector3(0, 0, 0);
        instance.GetComponent<MissionInfoController>().mission = mission;
        instance.GetComponent<MissionInfoController>().curGameEntry = this;
        instance.GetComponent<MissionInfoController>().UpdateUI();
    }

    public void OnShowTutorials0MissionInfo()
    {
        OnShowMissionInfo(0);
    }

    public void OnShowTutorials1MissionInfo()
    {
        OnShowMissionInfo(1);
    }

    public void OnSlot()
    {
        LevelController.GetInstance().loadLevelAsync("slot");
        topBarLogic.showLoading();
    }

    /// <summary>
    /// Clears needPopupSpecialOff whichever path opened the offer.
    /// </summary>
    public void OnSpecialOff()
    {
        GameZomSetting.GetInstance().needPopupSpecialOff = false;
        GameObject instance = Instantiate(specialOffObject) as GameObject;
        instance.transform.parent = specialOffParent;
        instance.transform.localPosition = new Vector3(0, 0, -140);
        instance.transform.localScale = new Vector3(1, 1, 1);
        instance.GetComponent<SpecialOffPopupController>().gameEntry = this;
        instance.GetComponent<SpecialOffPopupController>().updateData();
        instance.SetActive(true);
    }

    public void OnSpinner()
    {
        LevelController.GetInstance().loadLevelAsync("Spinner");
        topBarLogic.showLoading();
    }

    /// <summary>
    /// Stores the mission statically before loading its scene through the loading screen.
    /// </summary>
    public void OnStartStory(int index)
    {

        StaticMissionContent.Mission mission = GameZomSetting.GetInstance().staticMissionContent.missions[index];
        LevelController.nextMission = mission;
        Debug.Log("OnStartStory:" + index + " " + mission.scen);
        LevelController.GetInstance().loadLevelWithLoadingScen(mission.scen);
    }

    public void OnStartTutorials0Story()
    {
        OnStartStory(0);
    }

    public void OnStartTutorials1Story()
    {
        OnStartStory(1);
    }

    public void OnTest()
    {
        LevelController.GetInstance().loadLevelWithLoadingScen("street");
    }

    public void OnTools()
    {
        LevelController.GetInstance().loadLevelAsync("propsManager");
        topBarLogic.showLoading();
    }

    public void OnWeaponManager()
    {
        LevelController.GetInstance().loadLevelAsync("weapon");
        topBarLogic.showLoading();
    }

    public void OpenGiftDialog()
    {
        FreeGoldListener();
    }

    /// <summary>
    /// default(Resource) zeroes every field, so the gift adds only 100 cash and 5 gold; the top bar
    /// is refreshed after the purchase is applied.
    /// </summary>
    private void FreeGoldListener()
    {
        Resource giftResource = default(Resource);
        giftResource.cash = 100;
        giftResource.gold = 5;
        GameZomSetting.GetInstance().purchaseSingleResource(giftResource);
        topBarLogic.updateUserInfo();
    }

    /// <summary>
    /// Ensures later foreach loops and the List copy in AddMissionPosition see an array instead of
    /// null.
    /// </summary>
    private void RefreshMissionPosition()
    {
        if (GameZomSetting.GetInstance().playerConfiguration.missionInfoList == null)
        {
            GameZomSetting.GetInstance().playerConfiguration.missionInfoList = new PlayerConfiguration.MissionInfo[0];
        }
    }

    public void ShowLuckOfMoney(Resource r)
    {
        GameObject instance = Instantiate(luckOfMoneyGameObject) as GameObject;
        instance.transform.parent = specialOffParent;
        instance.transform.localPosition = new Vector3(0, 0, -140);
        instance.transform.localScale = new Vector3(1, 1, 1);
        // The popup receives this component's GameObject, not the component itself.
        instance.GetComponent<LuckOfMoneyController>().pushNotificationObject = gameObject;
        instance.GetComponent<LuckOfMoneyController>().resource = r;
        instance.GetComponent<LuckOfMoneyController>().updateData();
    }

    /// <summary>
    /// notShowAdThisSession shows fromFirstLoadObject and is then cleared, so the object appears
    /// only on the first Start after the flag is set. Side buttons start hidden; a tutorialsState
    /// above 48 builds the full map, up to 15 shows only the mission-0 button, and 16 to 48 only
    /// the mission-1 button.
    /// </summary>
    void Start()
    {

        if (GameZomSetting.GetInstance().playerConfiguration.isSoundOn)
        {
        }


        GameZomSetting.GetInstance().checkTime();
        Screen.lockCursor = false;
        bool isShowAdVideo = false;
        if (GameZomSetting.GetInstance().notShowAdThisSession)
        {
            fromFirstLoadObject.SetActive(true);
            isShowAdVideo = true;
        }
        else
        {
            isShowAdVideo = false;
        }
        GameZomSetting.GetInstance().notShowAdThisSession = false;
        vungleButton.SetActive(false);
        vungleGold.SetActive(false);
        specialOffBtn.SetActive(false);
        dailyTaskBtn.SetActive(false);
        onlineRewardBtn.SetActive(false);

        if (GameZomSetting.GetInstance().playerConfiguration.tutorialsState > 48)
        {
            GenerateStory();
            if (!GameZomSetting.GetInstance().dailyTaskController.isAllCollect())
            {
                dailyTaskBtn.SetActive(true);
            }
            onlineRewardBtn.SetActive(false);
            if (GameZomSetting.GetInstance().dailyTaskController.hasCompletedMissionButNotGetReward())
            {
            }

            if (CountdownTimer.IsEnd())
            {
            }
            else
            {
                onlineRewardBtn.transform.localRotation = Quaternion.identity;
            }
        }
        else if (GameZomSetting.GetInstance().playerConfiguration.tutorialsState <= 15)
        {
            isShowAdVideo = false;
            GameObject instance = Instantiate(killAllMapButton) as GameObject;
            instance.name = "Tutorials_Story_0";
            instance.transform.parent = mapButtonPanel;
            instance.transform.localScale = new Vector3(1, 1, 1);
            instance.transform.localRotation = Quaternion.identity;
            instance.transform.localPosition = new Vector3(0, 0, -1);
            instance.GetComponent<MapButton>().missionIndex = 0;
        }
        else
        {
            isShowAdVideo = false;
            GameObject instance = Instantiate(killAllMapButton) as GameObject;
            instance.name = "Tutorials_Story_1";
            instance.transform.parent = mapButtonPanel;
            instance.transform.localScale = new Vector3(1, 1, 1);
            instance.transform.localRotation = Quaternion.identity;
            instance.transform.localPosition = new Vector3(0, 0, -1);
            instance.GetComponent<MapButton>().missionIndex = 1;
        }

        // A UserWeapon left in transmitObject by the previous scene triggers the new-weapon notice
        // and is cleared so it shows once.
        if (LevelController.GetInstance().transmitObject != null && LevelController.GetInstance().transmitObject is UserWeapon)
        {
            newWeaponNotification.gameEntry = this;
            newWeaponNotification.setWeaponInfo((UserWeapon)LevelController.GetInstance().transmitObject);
            newWeaponNotification.gameObject.SetActive(true);
            LevelController.GetInstance().transmitObject = null;
            isShowAdVideo = false;
        }
        else
        {

            bool isRateShow = false;

            if (!isShowAdVideo)
            {
            }
            
            if (!isRateShow && GameZomSetting.GetInstance().needPopupSpecialOff)
            {
            }
        }

        if (GameZomSetting.GetInstance().hasNewWeapon())
        {
        }

        if (GameZomSetting.GetInstance().playerConfiguration.freeSpinCount > 0)
        {
            spinnerNewSignObject.SetActive(true);
        }
        else
        {
            spinnerNewSignObject.SetActive(false);
        }

        // checkOfferGift runs only when no failure offer was shown, so one Start opens at most one
        // of the two.
        bool isCheckFail = checkFailRecommend();
        if(isCheckFail == false) {
            checkOfferGift();
        }
        // 检查Gift按钮是否显示
        CheckGiftBtnShow();
    }

    void OnDestroy()
    {
    }

    /// <summary>
    /// The big gift button is always shown; the special-offer button needs completecntbyMpFive of
    /// at least 1.
    /// </summary>
    private void CheckGiftBtnShow() {

        btnBigGift.SetActive(true);

        if(GameZomSetting.GetInstance().completecntbyMpFive < 1) {
            btnSpecialOff.SetActive(false);
        }else {
            btnSpecialOff.SetActive(true);
        }

    }
    public void tryEquipAutomatic(WeaponConfiguration.ShopItem item)
    {
       GameZomSetting.GetInstance().tryEquipCharacter(item);
    }

    /// <summary>
    /// Escape only saves here, without leaving the scene. The hold timer sums Time.deltaTime; at
    /// OpenTrigger (4 s) it stops and resets before granting the gift, so one hold grants it once.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            GameZomSetting.GetInstance().save();
        }

        if (startOpenTimer)
        {
            giftOpenTimer = giftOpenTimer + Time.deltaTime;
            if (giftOpenTimer >= OpenTrigger)
            {
                giftOpenTimer = 0;
                startOpenTimer = false;
                OpenGiftDialog();
            }
        }

        if (CountdownTimer.IsEnd())
        {
        }
        else
        {
            onlineRewardBtn.transform.localRotation = Quaternion.identity;
        }
    }

    /// <summary>
    /// Unlike Start, this also hides the daily task button once everything is collected; nothing
    /// changes while tutorialsState is 48 or lower.
    /// </summary>
    public void updateData()
    {
        if (GameZomSetting.GetInstance().playerConfiguration.tutorialsState > 48)
        {
            specialOffBtn.SetActive(false);

            if (!GameZomSetting.GetInstance().dailyTaskController.isAllCollect())
            {
                dailyTaskBtn.SetActive(true);
            }
            else
            {
                dailyTaskBtn.SetActive(false);
            }
            onlineRewardBtn.SetActive(false);

            if (GameZomSetting.GetInstance().dailyTaskController.hasCompletedMissionButNotGetReward())
            {
            }

            if (CountdownTimer.IsEnd())
            {
            }
            topBarLogic.updateUserInfo();
        }
    }

    public void updateTopBar()
    {
        topBarLogic.updateUserInfo();
    }

    void OnApplicationQuit()
    {

    }
}
