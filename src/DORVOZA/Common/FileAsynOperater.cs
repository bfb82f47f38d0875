/*
 * Writes and moves files on the thread pool, keeping a set of busy paths so that this class never
 * runs two operations on one path at once. A request for a busy path is logged and dropped, not
 * queued.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DORVOZA.Common
{
    public class FileAsynOperater : Singleton<FileAsynOperater>
    {
        private HashSet<string> writeLock = new HashSet<string>();

        public bool FileExist(string path)
        {
            // A path that is still being written or moved is reported as missing, even if an older
            // file is there.
            lock (writeLock) { if (writeLock.Contains(path)) return false; }
            return File.Exists(path);
        }

        public void WriteFile(string path, byte[] data)
        {
            lock (writeLock)
            if (!writeLock.Contains(path))
            {
                writeLock.Add(path);
                ThreadManager.ExecuteOnThreadPool(delegate ()
                {
                    File.WriteAllBytes(path, data);
                    // Releases the path only after the write has finished, on the pool thread.
                    lock (writeLock) writeLock.Remove(path);
                });
            }
            else
            {
                SystemLog.Debug("此目录正在写入");
            }
        }

        public void MoveFile(string oldPath, string newPath)
        {
            lock (writeLock)
            if (!writeLock.Contains(oldPath) && !writeLock.Contains(newPath))
            {
                // Both ends are reserved so that no write to either path can start during the
                // move.
                writeLock.Add(oldPath);
                writeLock.Add(newPath);
                ThreadManager.ExecuteOnThreadPool(delegate ()
                {
                    File.Move(oldPath, newPath);
                    lock (writeLock)
                    {
                        writeLock.Remove(oldPath);
                        writeLock.Remove(newPath);
                    }
                });
            }
            else
            {
                SystemLog.Debug("此目录正在占用");
            }
        }
    }
}
