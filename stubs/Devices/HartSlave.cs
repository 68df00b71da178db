// Stand-in (not part of the program): a HART field device on a serial line, here the far end of a
// pseudo-terminal pair (socat). It reads the master's frames (preambles, delimiter, short or long
// address, command, byte count, data, XOR checksum) and answers command 0 to its polling address
// or its long address, and command 20 to its long address, from its own identity and tag, echoing
// the master bit; other commands get response code 64 (command not implemented). Frames to other
// addresses or with a bad checksum get no answer.
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Threading;

namespace Devices
{
    public class HartSlave : IDisposable
    {
        private readonly SerialPort port;
        private Thread thread;
        private volatile bool stopped;

        /// <summary>port (the device file), polling (short address), and the identity's settings (HartIdentity).</summary>
        public HartSlave(Settings settings)
        {
            port = new SerialPort(settings.Get("port", "/tmp/hart-slave"), 1200, Parity.Odd, 8, StopBits.One) { ReadTimeout = 100 };
            PollingAddress = (byte)settings.GetNumber("polling", 0);
            Identity = new HartIdentity(settings);
        }

        public byte PollingAddress { get; set; }
        public HartIdentity Identity { get; private set; }

        /// <summary>The long address: expanded device type (its top two bits are the master and burst bits) and device id.</summary>
        private byte[] LongAddress
        {
            get
            {
                HartIdentity id = Identity;
                return new[] { (byte)((id.DeviceType >> 8) & 0x3F), (byte)id.DeviceType, (byte)(id.DeviceId >> 16), (byte)(id.DeviceId >> 8), (byte)id.DeviceId };
            }
        }

        public void Start()
        {
            port.Open();
            thread = new Thread(ReadLoop) { IsBackground = true, Name = "HartSlave " + port.PortName };
            thread.Start();
        }

        public void Dispose()
        {
            stopped = true;
            if (thread != null)
                thread.Join(2000);
            port.Close();
        }

        private void ReadLoop()
        {
            var received = new List<byte>();
            var buffer = new byte[256];
            while (!stopped)
            {
                try
                {
                    int count = port.Read(buffer, 0, buffer.Length);
                    received.AddRange(buffer.Take(count));
                }
                catch (TimeoutException)
                {
                    continue;
                }
                catch (Exception) when (stopped)
                {
                    return;
                }
                int length;
                while ((length = FrameLength(received)) > 0)
                {
                    byte[] frame = received.Take(length).ToArray();
                    received.RemoveRange(0, length);
                    byte[] reply = Answer(frame);
                    if (reply != null)
                        port.Write(reply, 0, reply.Length);
                }
            }
        }

        /// <summary>The length of the frame at the start of the bytes, preambles included; 0 while it is incomplete.</summary>
        private static int FrameLength(List<byte> bytes)
        {
            int index = 0;
            while (index < bytes.Count && bytes[index] == 0xFF)
                index++;
            if (index >= bytes.Count)
                return 0;
            byte delimiter = bytes[index];
            int countIndex = index + 1 + ((delimiter & 0x80) != 0 ? 5 : 1) + ((delimiter >> 5) & 3) + 1;
            return countIndex < bytes.Count && bytes.Count >= countIndex + 1 + bytes[countIndex] + 1 ? countIndex + 1 + bytes[countIndex] + 1 : 0;
        }

        private byte[] Answer(byte[] frame)
        {
            int start = 0;
            while (frame[start] == 0xFF)
                start++;
            byte delimiter = frame[start];
            byte checksum = 0;
            for (int i = start; i < frame.Length; i++)
                checksum ^= frame[i];
            if (checksum != 0 || (delimiter & 0x07) != 0x02)
                return null;

            bool longAddress = (delimiter & 0x80) != 0;
            int addressLength = longAddress ? 5 : 1;
            byte[] address = frame.Skip(start + 1).Take(addressLength).ToArray();
            byte masterBit = (byte)(address[0] & 0x80);
            address[0] &= 0x3F;
            if (longAddress ? !address.SequenceEqual(LongAddress) : address[0] != PollingAddress)
                return null;
            int commandIndex = start + 1 + addressLength + ((delimiter >> 5) & 3);
            byte command = frame[commandIndex];

            byte[] data;
            byte responseCode = 0;
            if (command == 0)
                data = Identity.Command0Data();
            else if (command == 20 && longAddress)
                data = Identity.Command20Data();
            else
            {
                data = new byte[0];
                responseCode = 64;
            }

            var reply = new List<byte> { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, (byte)((delimiter & 0x80) | 0x06) };
            address[0] |= masterBit;
            reply.AddRange(address);
            reply.Add(command);
            reply.Add((byte)(data.Length + 2));
            reply.Add(responseCode);
            reply.Add(Identity.Status);
            reply.AddRange(data);
            byte sum = 0;
            for (int i = 5; i < reply.Count; i++)
                sum ^= reply[i];
            reply.Add(sum);
            return reply.ToArray();
        }
    }
}
