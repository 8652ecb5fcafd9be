namespace PUBGSensor
{
    public static class DebugSettings
    {
        public static bool ScreenshotStorageEnabled = false;
        public static bool FakeMode = false;
        public static bool IsFakeGame = false;
        public static int FakeTimePerFrameInMs = 1000;
        public static int FakeGameTimePerFrameInMs = 300;
    }
}
