// Replacement for the studio framework DeepThought: the behaviour that builds the facade tree from the config and drives it every frame.
using System.Xml;
using UnityEngine;

namespace DeepThought {
    public class KickStart : MonoBehaviour {
        public FacadeManager facadeManager;

        public virtual void Awake() {
            DontDestroyOnLoad(gameObject);
            TextAsset config = (TextAsset)Resources.Load("config");
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.LoadXml(config.text);
            facadeManager = new FacadeManager();
            facadeManager.readXml(document.DocumentElement);
            FacadeManager.kickStart = this;

            applicationInit();

            Facades<GameSceneFacade>.Register((GameSceneFacade)facadeManager.getItem("facades.gameSceneFacade"));
            initFacades(facadeManager.getItem("facades"));

            WebServiceFacade webServiceFacade = (WebServiceFacade)facadeManager.getItem("facades.webServiceFacade");
            webServiceFacade.signIn(loadFirstLevel, loadFirstLevel, true);
        }

        public virtual void applicationInit() {
        }

        public virtual void Update() {
            if (facadeManager.screenFacade != null) {
                facadeManager.screenFacade.update((int)(Time.deltaTime * 1000f));
            }
            CutSceneFacade cutSceneFacade = CutSceneFacade.find();
            if (cutSceneFacade != null) {
                cutSceneFacade.update(Time.deltaTime);
            }
        }

        public virtual void OnGUI() {
            if (facadeManager.screenFacade != null) {
                facadeManager.screenFacade.onGUI();
            }
        }

        // The engine tells of a finished level load: the game scene facade takes the level's items.
        public virtual void OnLevelWasLoaded(int level) {
            Facades<GameSceneFacade>.Instance.sceneLoaded();
        }

        public virtual void OnApplicationQuit() {
        }

        private void loadFirstLevel() {
            Facades<GameSceneFacade>.Instance.loadLevel(facadeManager.getItem("internalConfig.firstLevel").Value.String);
        }

        // init() once on every typed node reached through plain nodes; a typed node inits its
        // own children.
        private void initFacades(TreeItem node) {
            foreach (TreeItem item in node.items) {
                if (item.GetType() == typeof(TreeItem)) {
                    initFacades(item);
                } else {
                    item.init();
                }
            }
        }
    }
}
