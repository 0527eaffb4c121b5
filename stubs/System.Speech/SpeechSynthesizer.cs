// Stand-in for System.Speech.Synthesis (Windows only): hands the text to Debian's espeak-ng,
// Mandarin voice, which writes speech.wav in the working directory, since these machines
// have no sound device. Only the members that the cashier uses.
using System.ComponentModel;
using System.Diagnostics;
using System.Text;

namespace System.Speech.Synthesis
{
    public class SpeechSynthesizer
    {
        public void SpeakAsync(string textToSpeak)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo("espeak-ng", "-v cmn -w speech.wav");
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardInput = true;
            using (Process process = Process.Start(startInfo))
            {
                byte[] text = Encoding.UTF8.GetBytes(textToSpeak);
                process.StandardInput.BaseStream.Write(text, 0, text.Length);
                process.StandardInput.Close();
            }
        }
    }

    public class SpeakCompletedEventArgs : AsyncCompletedEventArgs
    {
        public SpeakCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState)
        {
        }
    }
}
