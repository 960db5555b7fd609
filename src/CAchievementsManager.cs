/*
 * Reports Google Play Games achievements. checkAchievements is the single entry point: it does
 * nothing unless the Play Games platform is authenticated, then dispatches on the achievement id
 * to a private checker that unboxes positional arguments from aParam. The static
 * s_oAchievementsManager, set in Start, lets other scripts reach this component. The checker for
 * the master achievement loads the player's achievements asynchronously and reports it when three
 * other achievements are all completed.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class CAchievementsManager : MonoBehaviour {

        /// <summary>
        /// Shared instance for other scripts; it stays null until Start has run on this component.
        /// </summary>
        public static  CAchievementsManager s_oAchievementsManager;

    void Start(){
       // Stores the CAchievementsManager found on this GameObject as the shared instance.
       s_oAchievementsManager = this.GetComponent<CAchievementsManager>();
    }

    /// <summary>
    /// Logs one tab-indented line per loaded achievement with its id, percent completed, completed
    /// flag and last reported date.
    /// </summary>
    private void _debugAchievements() {
       Social.LoadAchievements(achievements => {
         // An empty result logs a fixed message instead of the list.
         if (achievements.Length > 0) {
            Debug.Log("Got " + achievements.Length + " achievement instances");
            string myAchievements = "My achievements:\n";
            foreach (IAchievement achievement in achievements){
                myAchievements += '\t' + achievement.id + " " + achievement.percentCompleted + " " + achievement.completed + " " + achievement.lastReportedDate + "\n";
            }
               Debug.Log(myAchievements);
         } else {
               Debug.Log("No achievements returned");
         }
       });
    }

        /// <summary>
        /// The layout of aParam depends on szID: the beginner, intermediate and advanced ids expect
        /// three bools followed by an int, and the fast id expects those four plus a float. An id
        /// with no matching case falls through the switch and nothing happens. A wrongly boxed
        /// type, such as a double where the float is expected, throws InvalidCastException on
        /// unboxing.
        /// </summary>
        public void checkAchievements(string szID,params object[] aParam){

       // Without an authenticated Play Games session nothing is checked or reported.
       if(!PlayGamesPlatform.Instance.IsAuthenticated()){
         return;
       }
       switch(szID){
         case GPGSIds.achievement_primo_passo:
             _checkWelcomeAchievement();
             break;
          case GPGSIds.achievement_principiante_l_inguaggio:
              _checkBeginnerAchievement(aParam);
              break;
          case GPGSIds.achievement_programmatore_intermedio:
              _checkIntermediateAchievement(aParam);
              break;
          case GPGSIds.achievement_guru_del_codice:
              _checkAdvancedAchievement(aParam);
              break;
          case GPGSIds.achievement_maestro_nell_arte_del_codice:
              _checkMasterAchievement();
            break;
          case GPGSIds.achievement_velocista_del_codice:
               _checkFastAchievement(aParam);
            break;

      }
    }

    public void showAchievements() {
      Social.ShowAchievementsUI();
    }

    private void _checkWelcomeAchievement() {
       // A progress value of 100 marks the achievement complete; the result callback ignores
       // success.
       Social.ReportProgress(GPGSIds.achievement_primo_passo, 100, success => { });
    }

    /// <summary>
    /// Unboxes the four positional values. Any true flag or a positive exam count ends the method
    /// at once.
    /// </summary>
    private void _checkBeginnerAchievement(params object[] aParam) {
       bool bProgram1A = (bool)aParam[0];
       bool bProgram2A = (bool)aParam[1];
       bool bProgram3A = (bool)aParam[2];
       int iPassedExamsA = (int)aParam[3];
       if(bProgram1A || bProgram2A || bProgram3A || iPassedExamsA > 0){
        return;
       }     
    }

    /// <summary>
    /// Uses the same four-value layout and early-return test as the beginner check.
    /// </summary>
    private void _checkIntermediateAchievement(params object[] aParam) {
     bool bProgram1B = (bool)aParam[0];
     bool bProgram2B = (bool)aParam[1];
     bool bProgram3B = (bool)aParam[2];
     int iPassedExamsB = (int)aParam[3];
       if(bProgram1B || bProgram2B || bProgram3B || iPassedExamsB > 0){
        return;
       }     
    }

    /// <summary>
    /// Uses the same four-value layout and early-return test as the beginner check.
    /// </summary>
    private void _checkAdvancedAchievement(params object[] aParam) {
     bool bProgram1C = (bool)aParam[0];
     bool bProgram2C = (bool)aParam[1];
     bool bProgram3C = (bool)aParam[2];
     int iPassedExamsC = (int)aParam[3];
       if(bProgram1C || bProgram2C || bProgram3C || iPassedExamsC > 0){
        return;
       }     
    }

    /// <summary>
    /// LoadAchievements answers through a callback, so the three flags are read in it.
    /// </summary>
    private void _checkMasterAchievement() {
       // The flags start false, so an achievement missing from the loaded list counts as not
       // completed.
       bool bBeginner = false, bIntermediate = false, bAdvanced = false;

       Social.LoadAchievements(achievements => {
         if (achievements.Length > 0) {
            foreach (IAchievement achievement in achievements){
              switch(achievement.id){
                case GPGSIds.achievement_principiante_l_inguaggio:
                  bBeginner = achievement.completed;
                  break;
                case GPGSIds.achievement_programmatore_intermedio:
                  bIntermediate = achievement.completed;
                  break;
                case GPGSIds.achievement_guru_del_codice:
                  bAdvanced = achievement.completed;
                  break;
              }
            }
         } 

        // Runs inside the callback, after the load has finished. For example, if beginner and
        // intermediate are completed but advanced is absent, nothing is reported.
        if(bBeginner && bIntermediate && bAdvanced){
          Social.ReportProgress(GPGSIds.achievement_maestro_nell_arte_del_codice, 100, success => { });
        }
       });
    }

    private void _checkFastAchievement(params object[] aParam) {
     bool bProgram1C = (bool)aParam[0];
     bool bProgram2C = (bool)aParam[1];
     bool bProgram3C = (bool)aParam[2];
     int iPassedExamsC = (int)aParam[3];
       // The fifth argument must be a boxed float; a boxed int or double here throws on unboxing.
       float fElapsedTime = (float)aParam[4];
       if(bProgram1C || bProgram2C || bProgram3C || iPassedExamsC > 0){
           return;
       }   

       // Elapsed values of 600000 or more report nothing.
       if(fElapsedTime < 600000){
        Social.ReportProgress(GPGSIds.achievement_velocista_del_codice, 100, success => { });
       }
    }

}
