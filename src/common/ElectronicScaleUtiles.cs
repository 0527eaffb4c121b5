/*
 * Static helpers read from and manage a serial-port scale connection, working on a SerialPort that
 * the caller owns and configures. ReadCom takes whatever bytes are buffered, decodes them as ASCII
 * and cuts a fixed-width reading from the tail. Open closes and disposes the port and then opens
 * it. CloseComport closes and disposes it. Both pass any exception up to the caller.
 */
using System;
using System.Text;
using System.IO.Ports;

namespace Ixdetia.common
{
    public class ElectronicScaleUtiles
    {
        /**
         * 读取com口数据
         */
        public static String ReadCom(SerialPort serialPort, int electronicScaleRThreshold)
        {
            String weighValueUserWeight = "";
            // A closed port is not read, and the method then returns the empty string.
            if (serialPort.IsOpen)
            {
                // 读取数据
                byte[] streamData = new byte[serialPort.BytesToRead];
                // Only bytes already buffered are read, so a frame that is still arriving may be
                // seen in part.
                serialPort.Read(streamData, 0, streamData.Length);
                weighValueUserWeight = Encoding.ASCII.GetString(streamData);
                
                Console.WriteLine(weighValueUserWeight);
               
                // Empty input skips the trimming and is returned as "".
                if (!"".Equals(weighValueUserWeight))
                {
                    // With a threshold of 16 and 40 chars received, the reading is Substring(22,
                    // 16), which is chars 22 to 37 and leaves out the last two. When several
                    // frames are buffered, only the chars ending two before the tail are kept.
                    int length = weighValueUserWeight.Length;
                    // A partial frame, shorter than the threshold plus its CR LF, holds no reading yet.
                    weighValueUserWeight = length < electronicScaleRThreshold + 2 ? "" : weighValueUserWeight.Substring(length - electronicScaleRThreshold - 2, electronicScaleRThreshold);
                }
            }
            Console.WriteLine("秤读取数据:" + weighValueUserWeight);
            return weighValueUserWeight;

        }

        /**
         * 打开电子秤
         */
        public static bool Open(SerialPort serialPort)
        {
            // Any open connection is closed and the port disposed before Open is called, whatever
            // state the port was in.
            if (serialPort.IsOpen) serialPort.Close();
            serialPort.Dispose();
            try
            {
                serialPort.Open();
            }
            catch (Exception e)
            {
                throw e;
            }
            
            return serialPort.IsOpen;
        }
        //关闭串口
        public static bool CloseComport(SerialPort serialPort)
        {
            try
            {
                if (serialPort.IsOpen) serialPort.Close();
                serialPort.Dispose();
            }catch(Exception e)
            {
                throw e;
            }
            
            // The result is the port's IsOpen as read after closing, so true means the port is
            // still open.
            return serialPort.IsOpen;
        }
    }
}
