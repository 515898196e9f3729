/*
 * Sends log text and exception reports to a native logging function in RaloAE.dll. Info uses level
 * 1 and exception reports use level 3. Debug and Warning both pass through Info, which adds a tag
 * and can append a filtered call stack built by CurrentStackLog, IsMethodToBeIncluded and
 * MethodCallLog. WriteEntry writes an exception report only when the exception's type differs from
 * the last one written, clears cursor clipping first, and may then show a dialog. The shared
 * static SkipLogging flag silences every public entry point.
 */
namespace JalvaDor
{
    using System;
    using System.Diagnostics;
    using System.Text;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;
    using System.Security;

    public static class Logger
    {
        private static bool skipLogging;
        /// <summary>
        /// Type of the last exception WriteEntry wrote. A repeat of the same type skips the report
        /// but can still show a dialog, and setting this to null lets the next exception of any
        /// type be written again.
        /// </summary>
        public static Type PreviousException;
        /// <summary>
        /// Format string given to DateTime.ToString for the timestamp in each exception report.
        /// </summary>
        private static string FileLogLongDatePattern = UneditableConverter.Ⴍ('n', 18, 241193613, 1);

        [SecuritySafeCritical]
        static Logger()
        {
        }

        [DllImport("RaloAE.dll", EntryPoint = "Log", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern void LogWithRalo(int level, string message);

        /// <summary>
        /// Always false, so when WriteEntry gets no showDialog argument, a dialog appears only when
        /// a debugger is attached.
        /// </summary>
        public static bool IsDebug
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// When true, every public method returns at once and nothing reaches the native log.
        /// </summary>
        public static bool SkipLogging
        {
            get { return skipLogging; }
            set { skipLogging = value; }
        }

        public static void Debug(string text)
        {
            if (SkipLogging) return;
            // Debug output always carries the filtered call stack, unlike Warning.
            Logger.Info("DEBUG", text, true);
        }

        public static void Info(string logger, string message, bool includeCallStack = false)
        {
            if(SkipLogging)return;
            // For example, Info("WARNING", "low disk") produces "WARNING: low disk" before any
            // stack text.
            var logMSG = String.Format("{0}: {1}", logger, message);
            if (includeCallStack)
            {
                // The stack is appended with no separator; each frame's text begins with the
                // prefix that MethodCallLog adds.
                logMSG += CurrentStackLog();
            }

            LogWithRalo(1, logMSG);
        }

        public static void WriteEntry(Exception exception, bool? showDialog = null)
        {
            if (SkipLogging) return;
            bool showDlog = false;
            // An explicit argument overrides the debugger check.
            if (showDialog != null)
            {
                showDlog = showDialog.Value;
            }
            else
            {
                showDlog = Debugger.IsAttached ? true : IsDebug;
            }

            // Only the first exception in a run of the same type is written. Two
            // NullReferenceExceptions in a row give one report, while an ArgumentException between
            // them makes both get written.
            if (PreviousException == null || PreviousException != exception.GetType())
            {
                PreviousException = exception.GetType();

                //A crash on window closing was reported, exception raised from Cush thread. 
                //At that time if any tool is drawing raise another exception and Cursor Clip method in Cush thread crash the app.
                //So, made to null to avoid clip resource.
                CursorClipping.ClearClip();

                WriteFile(exception);
            }
            // Runs whether or not the report was skipped as a repeat.
            ShowDialog(exception, showDlog);
        }

        public static void Warning(string text)
        {
            if(SkipLogging) return;
            Info("WARNING", text);
        }

        static void ShowDialog(Exception exception, bool showDialog)
        {
            // Any failure while creating or showing the dialog is swallowed, so WriteEntry does
            // not throw to its caller.
            try
            {
                if (showDialog)
                {
                    using (var thrxDialog = new ThreadExceptionDialog(exception))
                        thrxDialog.ShowDialog();
                }
            }
            catch (Exception)
            {
            }
        }

        static void WriteFile(Exception exception)
        {
            if(SkipLogging) return;
            try
            {
                // The report joins seven parts with no separators: three fixed strings placed
                // around the timestamp, the exception chain and the stack, followed by a newline.
                var Items = new string[7];
                Items[0] = NumericalRangeControl.Ⴈ(485, 413);
                Items[1] = DateTime.Now.ToString(FileLogLongDatePattern);
                Items[2] = NumericalRangeControl.Ⴈ(321, 313);
                Items[3] = FlattenException(exception);
                Items[4] = CurrentStackLog();
                Items[5] = NumericalRangeControl.Ⴈ(472, 416);
                Items[6] = Environment.NewLine;
                string msg = String.Concat(Items);

                //store the exception trace in the log file
                LogWithRalo(3, msg);
            }
            catch (Exception )
            {
            }
        }

        static string FlattenException(Exception exception)
        {
            var stringBuilder = new StringBuilder();

            // Walks the InnerException chain. Exception.ToString already includes inner
            // exceptions, so with two levels the inner exception's text appears twice.
            while (exception != null)
            {
                stringBuilder.Append(exception.ToString());
                stringBuilder.Append(Environment.NewLine);

                exception = exception.InnerException;
            }

            return stringBuilder.ToString();
        }

        private static string CurrentStackLog()
        {
            StringBuilder stckString = new StringBuilder();

            // Passing true requests file names and line numbers. Frame 0 is CurrentStackLog
            // itself, and IsMethodToBeIncluded drops it because it is a Logger method.
            var trace = new StackTrace(true);
            for (int i = 0; i < trace.FrameCount; ++i)
            {
                // It would be better to only save the essential caller's context, but I found no way to get it
                // using standard API. Get the complete stack.
                StackFrame frame = trace.GetFrame(i);
                if (IsMethodToBeIncluded(frame))
                {
                    stckString.Append(MethodCallLog(frame));
                }
            }

            return stckString.ToString();
        }

        /*
         * checks if the current method being executed was called by the Logger toolkit methods
         */

        private static bool IsMethodToBeIncluded(StackFrame StackMethod)
        {
            var methodInfo = StackMethod.GetMethod();
            
            //Exclude the methods without a declaring type
            if (methodInfo.DeclaringType == null)
            {
                return false;
            }

            //Exclude all the logger class methods
            if (methodInfo.DeclaringType == typeof(Logger))
            {
                return false;
            }

            // A third type, matched by its full name string, is also left out of the stack.
            if (methodInfo.DeclaringType.ToString() == ColorExtensions.Ⴈ(null, 724109508, 1, 1))
            {
                return false;
            }

            //Include all the other methods
            else
            {
                return true;
            }
        }
        /*
         * Returns each call after filtering
         */
        private static string MethodCallLog(StackFrame MethodCall)
        {
            var sbMethod = new StringBuilder();
            var MethodInfo = MethodCall.GetMethod();

            // Each frame starts with a fixed prefix followed by the declaring type, so the frames
            // can be concatenated into one string.
            sbMethod.Append(ColorExtensions.Ⴈ(null, 724109545, 6, 26) + MethodInfo.DeclaringType); //Log the Class and the method calling logger
            sbMethod.Append(InternalUtils.Ⴃ('¼', null, 7, 1637810296));
            sbMethod.Append(MethodInfo.Name);
            var methodParameters = MethodInfo.GetParameters();  //Log all the parameters of the called method
            sbMethod.Append(JalvaDor.Commands.ShowHideTableValuesCommand.Ⴍ(4, null, 208740373));
            // The separator goes in only before the second and later parameters, so a method with
            // no parameters gets just the opening and closing text.
            for (var i = 0; i < methodParameters.Length; i++)
            {
                if (i > 0)
                {
                    sbMethod.Append(JalvaDor.Commands.ShowHideTableValuesCommand.Ⴍ(4, null, 208740369));
                }
                var param = methodParameters[i];
                // Uses the type name without its namespace, so System.String appears as String.
                sbMethod.Append(param.ParameterType.Name);
                sbMethod.Append(InternalUtils.Ⴃ('Î', null, 8, 1637810546));
                sbMethod.Append(param.Name);
            }
            sbMethod.Append(RowDefinitions.Ⴅ(null, 0, null, 1703827905));

            var fileName = MethodCall.GetFileName();
            // File and line are added only when the frame has a file name, which depends on debug
            // symbols being available.
            if (!String.IsNullOrEmpty(fileName))
            {
                sbMethod.Append(JalvaDor.Commands.RelatedNewsMenuCommand.Ⴀ(7845435, 12, 1L, 2));
                sbMethod.Append(fileName);
                sbMethod.Append(UneditableConverter.Ⴍ('Þ', 0, 241193600, 6));
                sbMethod.Append(MethodCall.GetFileLineNumber());
            }

            return sbMethod.ToString();
        }
    }
}
