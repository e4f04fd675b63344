// Stand-in for RMUtility, the maker's utility library: the log levels, the log filter and the
// clean-up of old log files.
using System;
using System.IO;

namespace RMUtility.ViewModel
{
    [Flags]
    public enum ErrorLogType : long
    {
        Error = 0x01,
        Warning = 0x02,
        Network = 0x04,
        Info = 0x08,
        NetworkDetail = 0x10,
        Status = 0x20,
        All = 0x3F
    }

    public static class ErrorLog
    {
        private static ErrorLogType Filter { get; set; } = (ErrorLogType)0x2B;

        private static string LogFolder => Path.Combine(BLSoft.Utilities.BaseCommonAppPath(), "Logs");

        public static void SetLogFilter(ErrorLogType filter)
        {
            Filter = filter;
        }

        public static void SetLogFilter(long filter)
        {
            SetLogFilter((ErrorLogType)filter);
        }

        public static void FlushOldLogs(DateTime olderThan)
        {
            if (!Directory.Exists(LogFolder))
            {
                return;
            }

            foreach (var file in Directory.GetFiles(LogFolder, "*.log"))
            {
                if (File.GetLastWriteTime(file) < olderThan)
                {
                    File.Delete(file);
                }
            }
        }
    }

    public class LogViewModel : ModelBase
    {
        private ErrorLogType _LogSetting;

        public LogViewModel(ErrorLogType logSetting)
        {
            this._LogSetting = logSetting;
        }

        public ErrorLogType LogSetting
        {
            get => this._LogSetting;
            set
            {
                this._LogSetting = value;
                ErrorLog.SetLogFilter(value);
                this.NotifyPropertyChanged(nameof(LogSetting));
            }
        }
    }
}
