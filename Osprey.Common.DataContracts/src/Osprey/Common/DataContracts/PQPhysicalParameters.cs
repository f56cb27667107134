/*
 * Gives every physical quantity a fixed integer code, running from DigitalOut at 0 to QMag at 123
 * with no gaps, in a default region followed by a user-defined region that keeps counting from
 * where it stops. Each member carries an explicit value, so moving a line does not change its
 * code, but changing a value would change which member any integer held elsewhere maps to.
 */
namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// Values are explicit from 1, so 0 matches no parameter.
    /// </summary>
    public enum PQPhysicalParameters
    {
        #region default data members.

        /// <summary>A plain digital output, driven by no measured parameter.</summary>
        DigitalOut = 0,
        /// <summary>
        /// Every member here has an explicit value, so a new one must take a free number rather
        /// than the next position; codes 1 to 105 are already used in steps of one.
        /// </summary>
        CrestFactor = 1,
        CycleCount = 2,
        Duration = 3,
        FlickerPlt = 4,
        FlickerPst = 5,
        Frequency = 6,
        GridFlicker = 7,
        GridFlickerLt = 8,
        I = 9,
        IFund = 10,
        IFundAngle = 11,
        IFundRe = 12,
        IFundIm = 13,
        INegAngle = 14,
        INegMag = 15,
        IPosAngle = 16,
        IPosMag = 17,
        IPrevailMag = 18,
        IPrevailAngle = 19,
        IRms = 20,
        IRmsPctFund = 21,
        IRmsPctRated = 22,
        ITdd = 23,
        IThd = 24,
        IUnbalance = 25,
        IZeroAngle = 26,
        IZeroMag = 27,
        IecConfFlag12 = 28,
        IecConfFlag = 29,
        IsGpsLocked = 30,
        IsTimeSynced = 31,
        KFactor = 32,
        KRms = 33,
        P = 34,
        PAngle = 35,
        PAngleExp = 36,
        PAngleExpTotal = 37,
        PAngleFund = 38,
        PAngleFundTotal = 39,
        PAngleImp = 40,
        PAngleImpTotal = 41,
        PAngleTotal = 42,
        PFactor = 43,
        PFactorTotal = 44,
        PFactorFund = 45,
        PFactorFundTotal = 46,
        PExp = 47,
        PExpTotal = 48,
        PFund = 49,
        PFundTotal = 50,
        PImp = 51,
        PImpTotal = 52,
        PNeg = 53,
        PPos = 54,
        PTotal = 55,
        PZero = 56,
        Q = 57,
        QExp = 58,
        QExpTotal = 59,
        QFund = 60,
        QFundTotal = 61,
        QImp = 62,
        QImpTotal = 63,
        QNeg = 64,
        QPos = 65,
        QTotal = 66,
        QZero = 67,
        RecordTs = 68,
        Rocof = 69,
        S = 70,
        SExp = 71,
        SExpTotal = 72,
        SFund = 73,
        SFundTotal = 74,
        SImp = 75,
        SImpTotal = 76,
        SNeg = 77,
        SPos = 78,
        STotal = 79,
        SZero = 80,
        V = 81,
        VFund = 82,
        VFundAngle = 83,
        VFundIm = 84,
        VFundPctDec = 85,
        VFundRe = 86,
        VNegAngle = 87,
        VNegMag = 88,
        VPosAngle = 89,
        VPosMag = 90,
        VPrevailMag = 91,
        VPrevailAngle = 92,
        VRms = 93,
        VRmsAlt = 94,
        VRmsAltPctDecl = 95,
        VRmsOver = 96,
        VRmsPctDecl = 97,
        VRmsPctFund = 98,
        VRmsUnder = 99,
        VThd = 100,
        VUnbalance = 101,
        VZeroAngle = 102,
        VZeroMag = 103,
        /// <summary>
        /// Monitors also has a MainsSignalling member, but at 56, so casting the integer from one
        /// enum to the other gives a different member; converting by name keeps the match.
        /// </summary>
        MainsSignalling = 104,
        VThd2468 = 105,

        /// <summary>
        /// Values 106 to 111 stay reserved, though obsolete, so stored codes keep their meaning.
        /// </summary>
        [System.Obsolete]
        VSmallSignalMaxMag = 106,

        /// <summary>
        /// Obsolete with no message, so any reference in code gives a compiler warning, while
        /// casting 107 from an integer still yields this member.
        /// </summary>
        [System.Obsolete]
        VSmallSignalMaxAng = 107,

        [System.Obsolete]
        VSmallSignalFreq = 108,

        [System.Obsolete]
        ISmallSignalMag = 109,

        [System.Obsolete]
        ISmallSignalAng = 110,

        [System.Obsolete]
        ISmallSignalFreq = 111,

        /// <summary>
        /// Numbering resumes at 112 right after the obsolete block and ends the default region with
        /// Quality at 118.
        /// </summary>
        VAvg = 112,
        IAvg = 113,
        IRipple = 114,
        VAvgPctDecl = 115,
        VPrevailRatio = 116,
        IPrevailRatio = 117,
        Quality = 118,

        #endregion default data members.

        #region user defined data members.

        /// <summary>
        /// Members from 119 on continue the same numbering, so any new default member must not
        /// reuse these values.
        /// </summary>
        VMag = 119,
        /// <summary>
        /// The user-defined members fill 119 to 123, so 124 is the lowest unused code.
        /// </summary>
        IMag = 120,
        DigitalIn = 121,
        PMag = 122,
        QMag = 123,

        #endregion user defined data members.
    }
}
