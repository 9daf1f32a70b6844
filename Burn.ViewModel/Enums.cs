namespace Ellemex.Framework.Burn.ViewModel
{
    /// <summary>What the disc holds, as the view model decides it from the disc the drive reports.</summary>
    public enum DiscType { BLANK, AUDIO, DATA, MIXED_MODE, REWRITABLE }

    public enum LogicalFormatType { ROM, WRITE_ONCE, REWRITABLE }

    public enum MediaType { CD, DVD, DOUBLE_LAYER, BD }

    public enum TrackType { AUDIO, DATA, LEAD_OUT }

    /// <summary>In the order of Olymp.Sdk.FileSystem, which it is cast from.</summary>
    public enum FSType { NONE, ISO9660, UDF, BRIDGED }
}
