/*
 * Calls to the Facebook SDK are grouped on one scene component: initialising, logging in, and
 * posting a feed story built from the static link fields. The i property finds that component
 * lazily, and the post result decides whether listeners are told.
 */
using UnityEngine;

namespace SocialPublish
{
    /// <summary>
    /// The game's side of the Facebook SDK. The Link* fields and referenceToPicture are set by the
    /// caller before CallFBPost; E_SuccessPost is raised when the post is done.
    /// </summary>
    public class FaceBookPost : MonoBehaviour
    {
        /// <summary>
        /// Searches the scene only while the cache is null, then returns the cached component; the
        /// setter can replace or clear it.
        /// </summary>
        public static FaceBookPost i
        {
            get
            {
                if (thisComponent == null)
                {
                    thisComponent = FindObjectOfType<FaceBookPost>();
                }
                return thisComponent;
            }
            set
            {
                thisComponent = value;
            }
        }
        public static FaceBookPost thisComponent = null;

        public static string LinkName = string.Empty;
        public static string LinkCaption = string.Empty;
        public static string LinkDescription = string.Empty;
        public static string referenceToPicture = string.Empty;

        public event DELEGATE_void E_SuccessPost;

        public void CallFBInit()
        {
            FB.Init(OnInitComplete);
        }

        public void CallFBLogin()
        {
            FB.Login("publish_actions");
        }

        public void CallFBPost()
        {
            // The static fields are read when this runs, so changes made after the call do not
            // reach this post.
            FB.Feed(linkName: LinkName, linkCaption: LinkCaption, linkDescription: LinkDescription, picture: referenceToPicture, callback: OnPostComplete);
        }

        void OnInitComplete()
        {
            Debug.Log("FB.Init completed, logged in = " + FB.IsLoggedIn);
        }

        void OnPostComplete(FBResult result)
        {
            // An error returns before E_SuccessPost, so listeners hear only of posts that
            // succeeded.
            if (result.Error != null)
            {
                Debug.Log("FB post error: " + result.Error);
                return;
            }
            // Raising the event with no subscribers would throw, hence the null check.
            if (E_SuccessPost != null)
            {
                E_SuccessPost();
            }
        }
    }
}
