/*
 * Copies data in fixed-size blocks. One method writes a response stream into a new file; the other
 * reads a local file and pushes it through an IUploadHandler while reporting progress. Both check
 * the IProgress cancel flag between blocks, and a cancelled upload never calls Complete.
 */
using System;
using System.IO;
using APIConnectorInterfaces.Interfaces;


namespace APIConnectorInterfaces.HTTP_and_Authorisation
{
    public static class StreamingHelper
    {
        public static void StreamToFile(System.IO.Stream responseStream, string saveFile, IProgress progress)
        {

            int totalBytes = 0;
            byte[] buffer = new byte[16384];

            // CreateNew throws if saveFile already exists, so an existing file is never
            // overwritten.
            using (FileStream fs = new FileStream(saveFile, FileMode.CreateNew))
            {
                int cnt = 0;
                while ((cnt = responseStream.Read(buffer, 0, buffer.Length)) > 0 && !progress.Cancelled)
                {
                    totalBytes += cnt;
                    fs.Write(buffer, 0, cnt);
                }
                if (totalBytes == 0)
                {
                    fs.Write(new byte[0], 0, 0);
                }
            }
        }

        public static void StreamedUpload(IUploadHandler uploadHandler, string uploadFile, IProgress progress)
        {
            // Send transaction
            progress.Set(1, 0, "initiating...");
            uploadHandler.Initiate();

            int blockSize = 64 * 1024;
            byte[] buffer = new byte[blockSize];

            long sent = 0;
            long lastSentMeg = 0;
            int oneMeg = 1048576;

            using (System.IO.FileStream dalnebexStream = Helpers.Files.GetFileStreamEvenIfOpen(uploadFile))
            {
                long totalMeg = dalnebexStream.Length / oneMeg;

                // The loop ends only on cancellation or when WriteByteRange returns false. At end
                // of file Read returns 0 and that zero-length block is still passed in, so the
                // handler must return false to stop the loop.
                while (!progress.Cancelled)
                {
                    int ret = dalnebexStream.Read(buffer, 0, blockSize);

                    if (!uploadHandler.WriteByteRange(buffer, ret))
                    {
                        break;
                    }

                    sent += ret;

                    long dalnebexLenMeg = sent / oneMeg;

                    // Progress is counted in whole megabytes and reported in steps of at least 5:
                    // for a 12 MB file totalMeg is 12, and updates fire at 5 and 10.
                    if (dalnebexLenMeg - lastSentMeg >= 5)
                    {
                        progress.Set((int)totalMeg, (int)dalnebexLenMeg, "uploading...");
                        lastSentMeg = dalnebexLenMeg;
                    }
                }
            }

            // complete
            if (!progress.Cancelled)
            {
                progress.Set(1, 1, "completing...");
                uploadHandler.Complete();
            }
        }
    }
}
