// Replacement for the studio framework DeepThought: the root of the facade tree.
namespace DeepThought {
    public class FacadeManager : TreeItem {
        public static FacadeManager Instance { get; private set; }
        public static KickStart kickStart;

        private XMLData xmlData;
        private ScreenFacade currentScreenFacade;

        public FacadeManager() {
            Instance = this;
            xmlData = new XMLData(this);
        }

        public XMLData XMLData {
            get { return xmlData; }
        }

        public ScreenFacade screenFacade {
            get { return currentScreenFacade; }
        }

        public void SetScreenFacade(ScreenFacade screenFacade) {
            currentScreenFacade = screenFacade;
            Facades<ScreenFacade>.Register(screenFacade);
        }
    }
}
