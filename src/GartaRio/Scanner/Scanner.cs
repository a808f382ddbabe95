using System;
using System.Threading;
using System.IO;

namespace GartaRio.Scanner
{
    class Scanner
    {
        private long m_totalNumberOfOccupiesBytes;

        public Scanner()
        {
            m_totalNumberOfOccupiesBytes = 0;

            Thread workerThread = new Thread(this.workerThread);
            workerThread.Start();
        }

        private void workerThread()
        {
        }

        private void walkAllDrives()
        {
            m_totalNumberOfOccupiesBytes = getTotalOccupiedSizeOfFixedDrivesBytes();

            foreach (string drive in Environment.GetLogicalDrives())
            {
                DriveInfo item = new DriveInfo(drive);

                if (item.IsReady && item.DriveType == DriveType.Fixed)
                {
                    walkTree(item.RootDirectory);
                }

            }
        }

        private long getTotalOccupiedSizeOfFixedDrivesBytes()
        {
            long totalSizeOfOccupiedBytes = 0;

            foreach (string drive in Environment.GetLogicalDrives())
            {
                DriveInfo item = new DriveInfo(drive);

                if (item.IsReady && item.DriveType == DriveType.Fixed)
                {
                    totalSizeOfOccupiedBytes += (item.TotalSize - item.TotalFreeSpace);
                }
            }

            return totalSizeOfOccupiedBytes;
        }

        void walkTree(DirectoryInfo root)
        {
            FileInfo[] files = null;
            DirectoryInfo[] subDirs = null;

            // First, process all the files directly under this folder
            try
            {
                files = root.GetFiles();
            }
            catch {}

            // Then, recursively process each direcory.
            try
            {
                subDirs = root.GetDirectories();
            }
            catch { }

            if (files != null)
            {
                foreach (FileInfo fi in files)
                {
                    Thread.Sleep(10);
                    openFile(fi);
                }
            }
            
            if (subDirs != null)
            {
                foreach (DirectoryInfo dirInfo in subDirs)
                {
                    walkTree(dirInfo);
                }
            }
        }

        private void openFile(FileInfo file)
        {
            try
            {
                file.OpenRead().Dispose();
            }
            catch{}
        }
    }
}
