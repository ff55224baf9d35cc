// Replacement for the studio framework DeepThought: the registry of facades, one slot a type.
namespace DeepThought {
    public static class Facades<T> {
        private static T instance;

        public static T Instance {
            get { return instance; }
        }

        public static void Register(T facade) {
            instance = facade;
        }
    }
}
