// Stand-in for the state service library's settings: the values the game writes, kept for the run.
using System;

namespace LUFAPI.application {
    public class ApplicationSettings {
        static ApplicationSettings instance = new ApplicationSettings();

        public static ApplicationSettings Instance {
            get { return instance; }
        }

        public static string STATESERVICE_XOR_KEY = "";

        public static string STATESERVICE_GAME_ID {
            get { return instance.gameId; }
        }

        public static string STATESERVICE_URL {
            get { return instance.ssURL; }
        }

        public string gameId = "";
        public string ssURL = "";
        public string codeValidationURL = "";
        public string soapHost = "";
        public string soapMethod = "";
        public string soapMethodXMLns = "";
        public string soapAction = "";
    }
}
