/*
 * A serializable handle to one entry of AchievementScriptable.Init's AchievementList. It stores
 * both the entry's index and its name, so it can still find the entry if the list is reordered.
 * The constructor copies the name found at the given index. Each property then reads through
 * Index, which rescans the list by name when the entry at the stored index no longer carries that
 * name. ReportProgress sends the Android id and the entry's process value to Social.ReportProgress
 * and invokes Success only when the platform reports success.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.Events;

namespace Ultimate
{
    [System.Serializable]
    public class Achievements
    {
        public int indexAchievement;//index của achievements

        public string tagName;

        public UnityAction Success;

        /// <summary>
        /// The index must be within the list when the handle is built, because the name is read
        /// from that position straight away.
        /// </summary>
        public Achievements (int index = 0) {
            this.indexAchievement = index;
			this.tagName = AchievementScriptable.AchievementList [indexAchievement].achievementName;
        }


		AchievementScriptable AchievementScriptable{
			get{ return AchievementScriptable.Init;}
		}

        /// <summary>
        /// If the name appears at several positions, the last match wins. If the name is not found,
        /// the old index is kept and returned unchanged.
        /// </summary>
        int Index{
            get{
                // Kiểm tra xem có thay đổi index không
                if(this.tagName != AchievementScriptable.AchievementList[indexAchievement].achievementName){
                    for(int i = 0; i < AchievementScriptable.AchievementList.Count; i++){
                        // Nếu tìm thấy trùng thì cập nhật index
                        if(this.tagName == AchievementScriptable.AchievementList[i].achievementName){
                            indexAchievement = i;
                        }
                    }
                }
                return indexAchievement;
            }
        }

        public string idAchievementAndroid{
            get{
                return AchievementScriptable.AchievementList[Index].android;
            }
        }

        public string idAchievementIos{
            get{
				return AchievementScriptable.AchievementList[Index].ios;
            }
        }

        public float progress{
            get{
				return AchievementScriptable.AchievementList[Index].process;
            }
        }

        public string achievement{
            get{
                return AchievementScriptable.AchievementList[Index].achievementName;
            }
        }

        public void ReportProgress(){
            string id = idAchievementAndroid;
            // The callback runs whenever the social platform answers, so Success may fire after
            // this method has returned.
            Social.ReportProgress(id, progress, (bool result) => {
                if(result){
                    Debug.Log("Successfully reported achievement progress");
                    if(Success != null){
                        Success.Invoke();
                    }
                }else{
                    Debug.Log("Failed to report achievement");
                }
            });
        }
    }


}
