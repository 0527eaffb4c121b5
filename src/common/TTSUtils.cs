/*
 * Speaks text aloud through System.Speech, creating a new synthesizer on each call.
 */
using Ixdetia.bean;
using System.Speech.Synthesis;

namespace Ixdetia.common
{
    public class TTSUtils
    {
        public static void startSpeechSynthesizer(string speakText)
        {
            SpeechSynthesizer speaker = new SpeechSynthesizer();
            // SpeakAsync returns before speech ends, so the caller is not blocked.
            speaker.SpeakAsync(speakText);
        }

        //弃用，会导致卡顿
        private static void Speaker_SpeakCompleted(object sender, System.Speech.Synthesis.SpeakCompletedEventArgs e)
        {
        }
    }
}
