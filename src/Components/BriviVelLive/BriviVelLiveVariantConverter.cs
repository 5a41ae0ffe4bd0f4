/*
 * Turns an image variant into encoded bytes wrapped in a protobuf ByteString, paired with the size
 * that fits the variant inside a requested width and height. The variant helper must first confirm
 * that a proxy exists. The byte processor then writes the image into a memory stream, which is
 * checked, copied out and disposed.
 */
using System;
using System.Drawing;
using System.IO;
using GARTARO.C1.Core;
using GARTARO.C1.Core.DestinationProcessing;
using Google.Protobuf;
using GARTARO.C1.Core.Interfaces;
using GARTARO.C1.Framework;
using GARTARO.C1.ModelEntities;
using GARTARO.C1.PlacementEngine.EngineTasks;
using Log = GARTARO.C1.Framework.Log;

namespace GARTARO.C1.ViewModels.Components.BriviVelLive;

public class BriviVelLiveVariantConverter : IBriviVelLiveVariantConverter
{
    public IConvertVariantToBytesProcessor m_processor;
    public IVariantProcessHelper m_variantHelper;

    /// <summary>
    /// Throws when the helper reports that it could not ensure a proxy, so ToData stops before any
    /// scaling or rendering.
    /// </summary>
    private void CheckVariantValid(IVariant argVariant)
    {
        if (!m_variantHelper.CreateProxyForVariantIfNeeded(argVariant))
        {
            throw new Exception("proxy is not ready");
        }
    }

    public BriviVelLiveVariantConverter(
        IConvertVariantToBytesProcessor argProcessor,
        IVariantProcessHelper argVariantHelper)
    {
        m_processor = argProcessor;
        m_variantHelper = argVariantHelper;
    }

    public (ByteString, Size) ToData(IVariant argVariant, int argWidth, int argHeight, IDestinationProcessingSettings? argProcessRecipe = null)
    {
        MemoryStream memoryStream = new MemoryStream();
        try
        {
            CheckVariantValid(argVariant);
            
            // Uses the smaller of the two scale factors so the aspect ratio is kept and both sides
            // fit. For example, a 4000x3000 variant in an 800x800 box gives 0.2 and 0.267, so 0.2
            // is used and the size is 800x600.
            var ratio = (float)argWidth / argVariant.ImageDimensions.Width;
            var heightRatio = (float)argHeight / argVariant.ImageDimensions.Height;
            
            if (ratio > heightRatio)
            {
                ratio = heightRatio;
            }

            var wDim = (long)(argVariant.ImageDimensions.Width * ratio);
            var hDim = (long)(argVariant.ImageDimensions.Height * ratio);            
            Size size = new Size((int)wDim, (int)hDim);
            
            var result = m_processor.GetImageStream(argVariant, argWidth, argHeight, memoryStream, argProcessRecipe);
            
            // result is true
            if (result)
            {
                // Obtain stream 
                memoryStream.Seek(0, SeekOrigin.Begin);
                
                // Transform image into a byte array
                if (memoryStream.Length < 1000)
                {
                    // Streams shorter than 1000 bytes are rejected as a failed transformation,
                    // even when the processor reported success.
                    throw new Exception(
                        "Image length too small - Transformation of image to data failed");
                }

                return (ByteString.CopyFrom(memoryStream.ToArray()), size);
            }
            else
            {
                throw new Exception("Could not transform Image to data");
            }
        }
        catch (Exception e)
        {
            // Every failure, including the checks above, is logged with the variant UUID and then
            // rethrown to the caller.
            Log.LogLine(Log.TraceLevel.Diagnostic, Log.TraceTag.General, $"BriviVel Live: Failed to convert variant {argVariant.UUID} to bytes, reason: {e.Message}.");
            throw e;
        }
        finally
        {
            memoryStream.Dispose();
        }
    }
}
