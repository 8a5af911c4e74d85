/*
 * Downloads a remote resource into a stream in ranged chunks, resuming where it can. Download
 * first asks GetContentLength for the server size via a HEAD request and reconciles it with the
 * source's stored Size and Offset. If it is starting from zero but local data already exists, it
 * asks FindValidOffset whether the tail of that data still matches the server. It then calls
 * DownloadChunk in a loop; each call sends a Range GET, rewrites the stream from the chunk start
 * and advances source.Offset as bytes are written. Each request gets its own client from
 * CreateClient.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace RemoteResources
{
    public class DownloadWorker
    {
        /// <summary>
        /// Size of the read/write buffer, and also of the block FindValidOffset compares when
        /// checking local data.
        /// </summary>
        const int BufferSize = 64 * 1024; // 64Kb
        /// <summary>
        /// Range ends are inclusive, so a full chunk spans ChunkSize + 1 bytes.
        /// </summary>
        const int ChunkSize = 1 * 1024 * 1024; // 1Mb

        /// <summary>
        /// Called once per request; the client it returns is disposed after that single request.
        /// </summary>
        readonly Func<HttpClient> _getClient;
        readonly IRemoteResourceLogger _logger;

        public DownloadWorker(Func<HttpClient> getClient, IRemoteResourceLogger logger)
        {
            _getClient = getClient;
            _logger = logger;
        }

        /// <summary>
        /// Brings targetStream up to the full remote length, storing progress in source.Size and
        /// source.Offset; throws RemoteResourceMissingException when the server reports zero length
        /// or 404.
        /// </summary>
        public async Task Download<TBundleId>(IDownloadable<TBundleId> source, Stream targetStream, IProgressReporter progressReporter, CancellationToken token)
        {
            var length = await GetContentLength(source.Url, token);
            if (length == 0)
            {
                throw new RemoteResourceMissingException(string.Format("Download source size can not be zero. Looks like resource by url '{0}' is missing.", source.Url));
            }

            // A zero Size means no size was recorded yet; a different nonzero size means the
            // remote content changed, so the offset and local bytes are discarded.
            if (source.Size == 0)
            {
                source.Size = length;
            }
            else if (source.Size != length)
            {
                //Resource was updated
                source.Size = length;
                source.Offset = 0;
                if (targetStream.Length > 0)
                    targetStream.SetLength(0);
            }

            // Offset zero with local bytes present means the resume point is unknown, so the
            // stream tail is checked against the server before it is reused.
            if (source.Offset == 0 && targetStream.Length > 0)
            {
                source.Offset = await FindValidOffset(source, targetStream, token);
            }

            // Clamps the offset so the loop below is skipped rather than requesting a range past
            // the end.
            if (source.Offset > source.Size)
            {
                source.Offset = source.Size;
            }

            if (source.Offset > 0)
            {
                // Reports once so progress reflects bytes already present before the first chunk
                // arrives.
                progressReporter.Report();
            }

            var buffer = new byte[BufferSize]; //using one buffer for all chunk downloads

            while (source.Offset < source.Size)
            {
                var startOffset = source.Offset;
                // Example: Size 2,500,000 and Offset 2,000,000 give 3,048,576, which is past the
                // end, so it becomes 2,499,999, the last byte index.
                var endOffset = startOffset + ChunkSize;

                if (endOffset >= source.Size)
                {
                    endOffset = source.Size - 1;
                }

                // With the workaround, the chunk task races a task that the token's registration
                // completes, so cancellation is surfaced at once even if the chunk's I/O does not
                // observe the token.
                if (RemoteResourcesConfig.ForceCancelDownloadWorkaround)
                {
                    var tcs = new TaskCompletionSource<bool>();
                    var downloadTask = DownloadChunk(source, targetStream, progressReporter, startOffset, endOffset, buffer, token);
                    using (token.Register(() => tcs.SetResult(true)))
                    {
                        await Task.WhenAny(downloadTask, tcs.Task);
                        // Checked first so that a chunk which finished or failed is awaited and
                        // its result or exception propagates, even if cancellation also fired.
                        if (downloadTask.IsCompleted)
                        {
                            await downloadTask;
                        }
                        else if (tcs.Task.IsCompleted)
                        {
                            throw new OperationCanceledException();	
                        }
                        else
                        {
                            throw new RemoteResourceException("Unknown download state.");
                        }
                    }
                }
                else
                {
                    // DownloadChunk advances source.Offset, and that is what ends this loop.
                    await DownloadChunk(source, targetStream, progressReporter, startOffset, endOffset, buffer, token);
                }
            }
        }

        /// <summary>
        /// Fetches the inclusive range startOffset..endOffset and writes it at the same position in
        /// targetStream, leaving source.Offset one past endOffset on success.
        /// </summary>
        async Task DownloadChunk<TBundleId>(IDownloadable<TBundleId> source, Stream targetStream, IProgressReporter progressReporter, long startOffset, long endOffset, byte[] buffer, CancellationToken token)
        {
            var request = new HttpRequestMessage
            {
                Method = HttpMethod.Get,
                RequestUri = new Uri(source.Url),
            };
            request.Headers.Range = new RangeHeaderValue(startOffset, endOffset);

            try
            {
                using (var client = CreateClient())
                {
                    // ResponseHeadersRead returns once the headers arrive, so the body is streamed
                    // through the shared buffer rather than held in memory.
                    var response = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, token);
                    try
                    {
                        token.ThrowIfCancellationRequested();

                        response.EnsureSuccessStatusCode();
                        using (var responseStream = await response.Content.ReadAsStreamAsync())
                        {
                            token.ThrowIfCancellationRequested();

                            // Truncating drops bytes past the chunk start left by an earlier
                            // interrupted attempt, so a retried chunk is written only once.
                            targetStream.SetLength(startOffset); // cut file if needed
                            targetStream.Seek(startOffset, SeekOrigin.Begin); // seek to target chunk start
                            source.Offset = (int) startOffset; // force offset to start of chunk

                            int length;
                            while ((length = await responseStream.ReadAsync(buffer, 0, BufferSize, token)) > 0)
                            {
                                token.ThrowIfCancellationRequested();

                                await targetStream.WriteAsync(buffer, 0, length, token);
                                token.ThrowIfCancellationRequested();

                                source.Offset += length;

                                if (progressReporter != null)
                                {
                                    progressReporter.Report();
                                }
                            }

                            //validate target stream size
                            if (source.Offset - 1 != endOffset)
                            {
                                // Example: range 0..1,048,576 yields 1,048,577 bytes and leaves
                                // Offset at 1,048,577, one past endOffset; a body of any other
                                // length ends up here.
                                throw new RemoteResourceInvalidException("End offset mismatch");
                            }
                        }
                    }
                    finally
                    {
                        response.Dispose();
                    }
                }
            }
            finally
            {
                request.Dispose();
            }
        }

        /// <summary>
        /// Returns the largest multiple of BufferSize not exceeding the stream length when the full
        /// block just before it matches the server's bytes; otherwise returns 0 so the download
        /// restarts.
        /// </summary>
        async Task<int> FindValidOffset<TBundleId>(IDownloadable<TBundleId> source, Stream targetStream, CancellationToken token)
        {
            //seek to input end
            var blockOffset = (int)(targetStream.Length - targetStream.Length % BufferSize);
            // Example: length 200,000 gives blockOffset 196,608 (3 × 65,536), so bytes
            // 131,072..196,607 are compared; any length under 65,536 gives 0.
            if (blockOffset < BufferSize)
                return 0;
            
            var request = new HttpRequestMessage
            {
                RequestUri = new Uri(source.Url)
            };
            request.Headers.Range = new RangeHeaderValue(blockOffset - BufferSize, blockOffset - 1);
            var buffer = default(byte[]);

            try
            {
                using (var client = CreateClient())
                using (var response = await client.SendAsync(request, token).ConfigureAwait(false))
                {
                    buffer = await response.Content.ReadAsByteArrayAsync();
                }
            }
            finally
            {
                request.Dispose();
            }

            // A body of any other length cannot be compared byte for byte, so resuming is
            // abandoned.
            if (buffer == null || buffer.Length != BufferSize)
                return 0;

            //read buffer from local input in the same range
            targetStream.Seek(blockOffset - BufferSize, SeekOrigin.Begin);
            var localBuffer = new byte[BufferSize];
            var localBufferReadCount = await targetStream.ReadAsync(localBuffer, 0, BufferSize, token);
            if (localBufferReadCount != BufferSize)
                return 0;
            
            for (int i = 0; i < BufferSize; i++)
            {
                if (localBuffer[i] != buffer[i])
                    return 0;
            }

            // DownloadChunk later truncates the stream to this offset, discarding the partial tail
            // after the matched block.
            return blockOffset;
        }

        /// <summary>
        /// Returns Content-Length from a HEAD request, or 0 on 404 or when the header is absent;
        /// other error statuses throw through EnsureSuccessStatusCode.
        /// </summary>
        async Task<int> GetContentLength(string url, CancellationToken token)
        {
            var request = new HttpRequestMessage
            {
                Method = HttpMethod.Head,
                RequestUri = new Uri(url),
            };

            try
            {
                using (var client = CreateClient())
                using (var response = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, token))
                {
                    return response.StatusCode == System.Net.HttpStatusCode.NotFound ? 0 : ((int)(response.EnsureSuccessStatusCode().Content.Headers.ContentLength ?? 0));
                }
            }
            finally
            {
                request.Dispose();
            }
        }

        HttpClient CreateClient()
        {
            var client = _getClient();
            // Each client gets a 15-second timeout and sends no Expect: 100-continue header.
            client.Timeout = TimeSpan.FromSeconds(15);
            client.DefaultRequestHeaders.ExpectContinue = false;
            return client;
        }
    }
}
