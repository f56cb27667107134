/*
 * Serves single entries of a password-protected zip update package to callers in chunks.
 * SetUpdateFilePath must be called first, because every lookup reopens that file.
 * PrepareForOpkgDownload extracts one entry fully into memory under a new GUID id and returns its
 * length, id and hash. ReadOpkgFileData then returns slices of that buffer and discards it once a
 * request reaches the end. All buffers live in one dictionary that is locked on every access.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using NLog;
using Osprey.Common.DataContracts;
using Osprey.Common.Interfaces.DataAccess;

namespace Osprey.Common.ServerGateway
{
    public class OpkgProxyClient
    {
        private readonly OspreyMeterClient _meterClient;
        private IOspreyConfigDal _ospreyConfigDal;
        private string _updateFile;
        private string _packagePassword;
        /// <summary>
        /// Maps download id to the extracted entry bytes; any access locks on this dictionary
        /// itself.
        /// </summary>
        private readonly Dictionary<string, byte[]> _memoryStreams = new Dictionary<string, byte[]>();
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        public OpkgProxyClient(OspreyMeterClient meterClient)
        {
            _meterClient = meterClient;
        }

        /// <summary>
        /// Filled by MEF composition.
        /// </summary>
        [Import(typeof(IOspreyConfigDal))]
        private IOspreyConfigDal OspreyConfigDal
        {
            get { return _ospreyConfigDal; }
            set { _ospreyConfigDal = value; }
        }

        public OpkgDownloadInfo PrepareForOpkgDownload(string sourceUrl, string filename)
        {
            // A fresh GUID per call keeps two downloads of the same entry in separate buffers.
            string tempMemStreamId = Guid.NewGuid().ToString();
            TryOpenMemoryStream(filename, tempMemStreamId);
            byte[] buffer;
            lock (_memoryStreams) buffer = _memoryStreams[tempMemStreamId];
            return new OpkgDownloadInfo()
            {
                Length = buffer.Length,
                Id = tempMemStreamId,
                MD5Hash = Convert.ToBase64String(MD5.Create().ComputeHash(buffer)).Replace('/','_')
            };
        }

        public bool OpkgFileExists(string sourceUrl, string filename)
        {
            // Opens the package on every call; names are compared as full paths, so both are
            // resolved against the current directory.
            if (_updateFile == null) throw new Exception(Resources.Strings.updateFileMissing);
            using (FileStream fs = new FileStream(_updateFile, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (ZipFile zFile = new ZipFile(fs))
            {
                zFile.Password = _packagePassword;
                foreach (ZipEntry entry in zFile)
                {
                    if (Path.GetFullPath(entry.Name) == Path.GetFullPath(filename))
                    {
                        return true;
                    }
                }
            }
            _logger.Warn(Resources.Strings.couldNotFindFileInOpkg + filename);
            return false;
        }

        public byte[] ReadOpkgFileData(string fileId, int pos, int count)
        {
            byte[] buffer;
            lock (_memoryStreams)
            {
                if (!_memoryStreams.TryGetValue(fileId, out buffer))
                {
                    // An unknown or already-released id yields an empty array rather than an
                    // error.
                    return new byte[0];
                }
            }
            try
            {
                // Worked example: a 10000-byte buffer with pos 8192 and count 4096 returns 1808
                // bytes. Because 12288 >= 10000, the buffer is then released and any later read
                // gets an empty array.
                int numberOfBytes = buffer.Length - pos;
                if (numberOfBytes > count) numberOfBytes = count;

                byte[] returnBytes = new byte[numberOfBytes];

                Array.Copy(buffer, pos, returnBytes, 0, numberOfBytes);
                
                // Uses pos + count rather than the bytes returned, so any request that reaches or
                // passes the end releases the buffer.
                if((pos + count) >= buffer.Length)
                {
                    TryCloseStream(fileId);
                }

                return returnBytes;
            }
            catch (Exception ex)
            {
                // Any failure, such as a pos beyond the end producing a negative length, logs the
                // error, releases the buffer and rethrows.
                _logger.ErrorException(Resources.Strings.updateFileRead + ex.Message, ex);
                TryCloseStream(fileId);
                throw ex;
            }
        }

        private void TryOpenMemoryStream(string filename, string fileId)
        {
            // The lock is held for the whole extraction, so reads for other ids wait until it
            // finishes.
            lock (_memoryStreams)
            {
                if (_memoryStreams.ContainsKey(fileId)) return;
                if (_updateFile == null) throw new Exception(Resources.Strings.updateFileMissing);
                using (FileStream fs = new FileStream(_updateFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (ZipFile zFile = new ZipFile(fs))
                {
                    zFile.Password = _packagePassword;
                    foreach (ZipEntry entry in zFile)
                    {
                        if (Path.GetFullPath(entry.Name) == Path.GetFullPath(filename))
                        {
                            Stream zipStream = zFile.GetInputStream(entry);

                            byte[] buffer = new byte[4096];

                            using(MemoryStream s = new MemoryStream())
                            {
                                // Copies the whole decompressed entry into memory through a
                                // 4096-byte buffer.
                                StreamUtils.Copy(zipStream, s, buffer);
                                _memoryStreams[fileId] = s.ToArray();
                            }

                            return;
                        }
                    }
                    // A name that is not in the package logs a warning and throws
                    // FileNotFoundException.
                    _logger.Warn(string.Format(Resources.Strings.couldNotFindFileInOpkg2, filename, _meterClient.SerialNumber, _updateFile));
                    throw new FileNotFoundException(Resources.Strings.couldNotFindFile + filename);
                }
            }
        }

        private void TryCloseStream(string fileId)
        {
            lock (_memoryStreams)
            {
                if (!_memoryStreams.ContainsKey(fileId)) return;
                _memoryStreams.Remove(fileId);
            }
        }

        public void SetUpdateFilePath(string updateFile, string packagePassword)
        {
            _updateFile = updateFile;
            _packagePassword = packagePassword;
        }
    }
}
