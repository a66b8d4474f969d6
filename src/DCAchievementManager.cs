using UnityEngine;
using System.Collections.Generic;

using CodeStage.AntiCheat.ObscuredTypes;

/*! 
@file 
@brief 개별 업적 제어용 매니저 
@date 2015.07.15
*/
public class DCAchievementManager : MonoBehaviour {
    public static DCAchievementManager Instance; ///< 클래스 인스턴스	
    public List<DCAchievementEntity> achieveEntity; ///< 개별 업적 리스트 

    private bool isReaded; //파일읽기 최초1회만 하기 위한 플래그 

    /*!
    @brief 클래스 초기화
    */
    void Start() {
        // The singleton check runs in Start, so Instance is still null during other objects'
        // Awake.
        if (Instance != null) {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        GetAchiveListData();
    }

    /*!
    @brief 구글 게임서비스 로그인 성공 시 리더보드 로드
    */
    public void OnSocialIsLoginOK(bool isLogin) {
        if (isLogin) {
            SocialManager.Instance.LoadLeaderboard(); //로그인되면 리더보드(업적) 상태 최신으로 갱신되도록 
        }
    }

    /*!
    @brief 개별업적 목록을 파일로부터 확인
    @return List<DCAchievementEntity>
    */
    public List<DCAchievementEntity> GetAchiveListData() {
        // Saved state is merged into the inspector list by achieveName. Saved names not in the
        // list are ignored, and unsaved entries keep their defaults.
        List<DCAchievementEntity> saveAchiveList = DCFileManager.readFileBody("achievement") as List<DCAchievementEntity>;
        if(saveAchiveList != null) {
            foreach (DCAchievementEntity entity in saveAchiveList) {
                DCAchievementEntity achieveEntity = GetAchieveEntityByName(entity.achieveName);                
                if(achieveEntity != null) {
                    achieveEntity.isComplete = entity.isComplete;
                    achieveEntity.isHidden = entity.isHidden;
                    achieveEntity.currentStep = entity.currentStep;
                }
            }
            //파일매니저 캐시데이타 갱신
            DCFileManager.InsertFileDataToCache("achievement", new DCFileData("achieve", this.achieveEntity));
            return this.achieveEntity;
        }
        DCFileManager.InsertFileDataToCache("achievement", new DCFileData("achieve", achieveEntity));
        return this.achieveEntity;
    }

    /*!
    @brief 개별업적 데이터 쓰기
    */
    public void SaveAchiveListData() {
        DCFileManager.writeCacheFile("achievement");
    }

    /*!
    @brief 지정된 업적아이디로 업적을 달성처리
    @param id 업적아이디
    */
    private void UnlockAchievement(string id) {
        foreach (DCAchievementEntity entity in achieveEntity) {
            // Every entry matching either id is updated, not just the first.
            if ((entity.identifierGC == id || entity.identifierGPG == id)) {
                entity.isComplete = true;
            }
        }
        SaveAchiveListData();
    }

    /*!
    @brief 지정된 업적아이디로 업적을 공개처리
    @param id 업적아이디
    */
    private void RevealAchievement(string id) {
        foreach (DCAchievementEntity entity in achieveEntity) {
            if ((entity.identifierGC == id || entity.identifierGPG == id)) {
                entity.isHidden = false;
            }
        }
        SaveAchiveListData();
    }

    /*!
    @brief 지정된 업적아이디로 진행단계를 초기화
    @param id 업적아이디
    */
    public void ResetAchieveStep(string id) {
        // Does not save, so call SaveAchiveListData to persist.
        foreach (DCAchievementEntity entity in achieveEntity) {
            if ((entity.identifierGC == id || entity.identifierGPG == id)) {
                entity.ResetStep();
            }
        }
    }

    /*!
    @brief 개별업적 전체의 진행단계를 초기화
    */
    public void InitAchieveStep() {
        foreach (DCAchievementEntity entity in achieveEntity) {
            entity.ResetStep();            
        }
    }

    /*!
    @brief 지정된 업적이름으로 업적 정보를 가져옴
    @param name 업적 이름
    @return DCAchievementEntity
    */
    public DCAchievementEntity GetAchieveEntityByName(string name) {
        foreach (DCAchievementEntity entity in achieveEntity) {
            if (entity.achieveName == name) {
                return entity;
            }
        }
        return null;
    }

    /*!
    @brief 지정된 업적아이디로 클래스 인스턴스 가져옴
    @param id 업적아이디
    @return DCAchievementEntity
    */
    public DCAchievementEntity GetAchieveEntity(string id) {
        // Returns the first match on either id, or null.
        foreach (DCAchievementEntity entity in achieveEntity) {
            if ((entity.identifierGC == id || entity.identifierGPG == id)) {
                return entity;
            }
        }
        return null;
    }

    /*!
    @brief 모든 업적 달성여부 최신화 및 달성시 업적달성 처리
    @param ignoreImmediatlyFlag 덮어씀용 플래그
    */
    public void FireAchievement(bool ignoreImmediatlyFlag = false) {
        foreach (DCAchievementEntity entity in achieveEntity){
             FireAchievement(entity.achieveName, ignoreImmediatlyFlag);             
        }
    }

    /*!
    @brief 지정된 업적의 달성 및 최신화
    @param name 지정된 업적이름
    @param ignoreImmediatlyFlag 덮어씌움용 플래그 - true시 fireImmediatly 속성에 관계없이 호출 가능
    */
    public void FireAchievement(string name, bool ignoreImmediatlyFlag = false) {
        // Never reports anything in the editor.
        if(Application.isEditor) {
            return;
        }

        DCAchievementEntity entity = GetAchieveEntityByName(name);
        if (entity == null) {
            return;
        }
        if (entity.IsNewlyComplete()) {
            // A step achievement resets its local step and sends an increment of 1 without setting
            // isComplete, so it can fire again as steps build up. Only the unlock path marks it
            // complete and saves.
            if (ignoreImmediatlyFlag || entity.fireImmediatly) {
                if (entity.isStepType) {
                    entity.ResetStep();
                    // Only identifierGPG is sent, and identifierGC is not used here.
                    SA_Singleton<GooglePlayManager>.instance.IncrementAchievementById(entity.identifierGPG, 1);
                } else {
                    SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById(entity.identifierGPG); 
                    entity.isComplete = true;
                    SaveAchiveListData();
                }
            }
        }
    }
}
