// Stand-in: recognising the game in a frame is not part of this code. This GameManager only
// takes, keeps and stores frames.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SensorCore;
using SensorShared;

namespace PUBGSensor
{
    public class GameManager
    {
        private const string ScreenSource = "the screen";
        private Bitmap _frame;
        private string _source;
        private int _frameNumber;
        private Bitmap _fakeImage;
        private string _fakeName;
        private int _nextFakeIndex;

        /// <summary>
        /// Takes a frame: the primary screen, or in fake mode the image that LoadFakeImage loaded
        /// last. False when there is none.
        /// </summary>
        public bool ProcessFrame()
        {
            if (DebugSettings.FakeMode)
            {
                if (_fakeImage == null)
                    return false;
                _frame = _fakeImage;
                _source = _fakeName;
            }
            else
            {
                if (_source == ScreenSource)
                    _frame.Dispose();
                var bounds = Screen.PrimaryScreen.Bounds;
                _frame = new Bitmap(bounds.Width, bounds.Height);
                using (var graphics = Graphics.FromImage(_frame))
                    graphics.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
                _source = ScreenSource;
            }
            _frameNumber++;
            if (DebugSettings.ScreenshotStorageEnabled)
            {
                Directory.CreateDirectory(Directories.Screenshots);
                _frame.Save(Path.Combine(Directories.Screenshots, $"frame-{DateTime.Now:yyyyMMdd-HHmmss-fff}-{_frameNumber}.png"), ImageFormat.Png);
            }
            return true;
        }

        public Bitmap GetOffScreenImage()
        {
            return _frame;
        }

        public string GetFullDebugString()
        {
            if (_frame == null)
                return "No frame yet";
            return $"Frame {_frameNumber} from {_source}, {_frame.Width} x {_frame.Height}"
                + (AppDataConfig.Instance.AlternateRecognitionMode ? ", alternate recognition mode" : "");
        }

        /// <summary>Loads the next image of the fake images folder, in name order and round again.</summary>
        public void LoadFakeImage()
        {
            var files = Directory.Exists(Directories.FakeImages) ? Directory.GetFiles(Directories.FakeImages).OrderBy(f => f, StringComparer.Ordinal).ToArray() : new string[0];
            if (files.Length == 0)
                return;
            var file = files[_nextFakeIndex++ % files.Length];
            _fakeImage = new Bitmap(file);
            _fakeName = Path.GetFileName(file);
        }
    }
}
