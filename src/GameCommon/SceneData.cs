namespace GameCommon
{
    /// <summary>
    /// One track segment of the Scene table; a group is the run of ids a base id expands to.
    /// </summary>
    public class SceneData
    {
        public enum SceneType
        {
            Endless,
            EVENT_SCENE,
        }

        public int id;
        public SceneType type;
        public int group;
        public string resName;
        public float length;
    }
}
