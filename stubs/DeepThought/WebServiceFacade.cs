// Replacement for the studio framework DeepThought: the base of the web service facade that signs the player in.
namespace DeepThought {
    public class WebServiceFacade : TreeItem {
        public delegate void ReturnFunction();

        public virtual void signIn(ReturnFunction onSignin, ReturnFunction onSignInFail, bool doFakeSucessInEditor) {
        }
    }
}
