/*************************************************************************
 Stand-in for the native calculation library PVEInput_lib.dll, which the
 maker ships and which can't be had. Written from its callers only
 (VelleTra/src/IGlobalRenderer.cs declares the exports,
 INozzleBase.cs reads the results). Built by PVEInput_lib.targets into
 libPVEInput_lib.so; Mono finds it through the dllmap in VelleTra.dll.config.
 *************************************************************************/

/* ASME B16.5 weld neck flanges, inches: class, NPS, flange OD, thickness,
   raised face dia, hub dia at base X, hub dia at weld point A, length
   through hub Y, bolt circle, number of bolts, bolt dia, bore (std wall). */
static const float flanges[][12] = {
    {150, .5f, 3.5f, .44f, 1.38f, 1.19f, .84f, 1.88f, 2.38f, 4, .5f, .62f},
    {150, .75f, 3.88f, .5f, 1.69f, 1.5f, 1.05f, 2.06f, 2.75f, 4, .5f, .82f},
    {150, 1, 4.25f, .56f, 2, 1.94f, 1.32f, 2.19f, 3.12f, 4, .5f, 1.05f},
    {150, 1.25f, 4.62f, .62f, 2.5f, 2.31f, 1.66f, 2.25f, 3.5f, 4, .5f, 1.38f},
    {150, 1.5f, 5, .69f, 2.88f, 2.56f, 1.9f, 2.44f, 3.88f, 4, .5f, 1.61f},
    {150, 2, 6, .75f, 3.62f, 3.06f, 2.38f, 2.5f, 4.75f, 4, .62f, 2.07f},
    {150, 2.5f, 7, .88f, 4.12f, 3.56f, 2.88f, 2.75f, 5.5f, 4, .62f, 2.47f},
    {150, 3, 7.5f, .94f, 5, 4.25f, 3.5f, 2.75f, 6, 4, .62f, 3.07f},
    {150, 3.5f, 8.5f, .94f, 5.5f, 4.81f, 4, 2.81f, 7, 8, .62f, 3.55f},
    {150, 4, 9, .94f, 6.19f, 5.31f, 4.5f, 3, 7.5f, 8, .62f, 4.03f},
    {150, 5, 10, .94f, 7.31f, 6.44f, 5.56f, 3.5f, 8.5f, 8, .75f, 5.05f},
    {150, 6, 11, 1, 8.5f, 7.56f, 6.63f, 3.5f, 9.5f, 8, .75f, 6.07f},
    {150, 8, 13.5f, 1.12f, 10.62f, 9.69f, 8.63f, 4, 11.75f, 8, .75f, 7.98f},
    {150, 10, 16, 1.19f, 12.75f, 12, 10.75f, 4, 14.25f, 12, .88f, 10.02f},
    {150, 12, 19, 1.25f, 15, 14.38f, 12.75f, 4.5f, 17, 12, .88f, 12},
    {150, 14, 21, 1.38f, 16.25f, 15.75f, 14, 5, 18.75f, 12, 1, 13.25f},
    {150, 16, 23.5f, 1.44f, 18.5f, 18, 16, 5, 21.25f, 16, 1, 15.25f},
    {150, 18, 25, 1.56f, 21, 19.88f, 18, 5.5f, 22.75f, 16, 1.12f, 17.25f},
    {150, 20, 27.5f, 1.69f, 23, 22, 20, 5.69f, 25, 20, 1.12f, 19.25f},
    {150, 24, 32, 1.88f, 27.25f, 26.12f, 24, 6, 29.5f, 20, 1.25f, 23.25f},
    {300, .5f, 3.75f, .56f, 1.38f, 1.5f, .84f, 2.06f, 2.62f, 4, .5f, .62f},
    {300, .75f, 4.62f, .62f, 1.69f, 1.88f, 1.05f, 2.25f, 3.25f, 4, .62f, .82f},
    {300, 1, 4.88f, .69f, 2, 2.12f, 1.32f, 2.44f, 3.5f, 4, .62f, 1.05f},
    {300, 1.25f, 5.25f, .75f, 2.5f, 2.5f, 1.66f, 2.56f, 3.88f, 4, .62f, 1.38f},
    {300, 1.5f, 6.12f, .81f, 2.88f, 2.75f, 1.9f, 2.69f, 4.5f, 4, .75f, 1.61f},
    {300, 2, 6.5f, .88f, 3.62f, 3.31f, 2.38f, 2.75f, 5, 8, .62f, 2.07f},
    {300, 2.5f, 7.5f, 1, 4.12f, 3.94f, 2.88f, 3, 5.88f, 8, .75f, 2.47f},
    {300, 3, 8.25f, 1.12f, 5, 4.62f, 3.5f, 3.12f, 6.62f, 8, .75f, 3.07f},
    {300, 3.5f, 9, 1.19f, 5.5f, 5.25f, 4, 3.19f, 7.25f, 8, .75f, 3.55f},
    {300, 4, 10, 1.25f, 6.19f, 5.75f, 4.5f, 3.38f, 7.88f, 8, .75f, 4.03f},
    {300, 5, 11, 1.38f, 7.31f, 7, 5.56f, 3.88f, 9.25f, 8, .75f, 5.05f},
    {300, 6, 12.5f, 1.44f, 8.5f, 8.12f, 6.63f, 3.88f, 10.62f, 12, .75f, 6.07f},
    {300, 8, 15, 1.62f, 10.62f, 10.25f, 8.63f, 4.38f, 13, 12, .88f, 7.98f},
    {300, 10, 17.5f, 1.88f, 12.75f, 12.62f, 10.75f, 4.62f, 15.25f, 16, 1, 10.02f},
    {300, 12, 20.5f, 2, 15, 14.75f, 12.75f, 5.12f, 17.75f, 16, 1.12f, 12},
    {300, 14, 23, 2.12f, 16.25f, 16.75f, 14, 5.62f, 20.25f, 20, 1.12f, 13.25f},
    {300, 16, 25.5f, 2.25f, 18.5f, 19, 16, 5.75f, 22.5f, 20, 1.25f, 15.25f},
    {300, 18, 28, 2.38f, 21, 21, 18, 6.25f, 24.75f, 24, 1.25f, 17.25f},
    {300, 20, 30.5f, 2.5f, 23, 23.12f, 20, 6.38f, 27, 24, 1.25f, 19.25f},
    {300, 24, 36, 2.75f, 27.25f, 27.62f, 24, 6.62f, 32, 24, 1.5f, 23.25f},
};

/*************************************************************************
 Sub Name        : GET_ANSI_FLANGE_DIMS
 Function        : Flange dimensions by nominal diameter and class into x[],
                   in the layout of the fallback in INozzleBase.cs. x[5] is
                   the bolt diameter: the caller adds 1/8 to make the hole.
                   x[0] = -1 when the table has no entry. The other
                   arguments stay as passed.
 *************************************************************************/
void GET_ANSI_FLANGE_DIMS(float *fNomDia, int *nClass, int *bError, double *x,
                          int *iSeries, float *fPipeID, float *fPipeThk, int *isBlind, int *isSlipOn, int *ifType)
{
    int i;
    x[0] = -1;
    for (i = 0; i < (int)(sizeof(flanges) / sizeof(flanges[0])); i++)
    {
        const float *f = flanges[i];
        if (f[0] != *nClass || f[1] - *fNomDia > .01f || *fNomDia - f[1] > .01f)
            continue;
        x[0] = f[11];
        x[1] = f[3];
        x[2] = f[0];
        x[3] = f[8];
        x[4] = f[9];
        x[5] = f[10];
        x[6] = f[4];
        x[7] = f[6];
        x[8] = f[2];
        x[9] = (f[6] - f[11]) / 2;
        x[10] = (f[5] - f[11]) / 2;
        x[11] = f[7] - f[3];
        return;
    }
}

/* Limit parallel to the wall, as a diameter: twice the larger of d and
   d/2 + tn + t. */
static float dia_limit(float d, float tn, float t)
{
    return 2 * (d > d / 2 + tn + t ? d : d / 2 + tn + t);
}

/*************************************************************************
 Sub Name        : NOZTDLD2_07
 Function        : Diameter limit of reinforcement into DL, from the nozzle
                   diameter, the nozzle wall less its corrosion allowance and
                   the corroded shell wall. The other arguments stay as passed.
 *************************************************************************/
void NOZTDLD2_07(int *iCode, float *fPadThk, float *fShlCorThk, float *fPadWidth, int *ISTYPE,
                 float *fActualDiameter, float *fNozzleThk, float *DL, int *nAttachmentType,
                 float *fMaxDiameterLimit, float *fShellD, float *fParentCA, float *fCorrosionAllowance)
{
    *DL = dia_limit(*fActualDiameter, *fNozzleThk - *fCorrosionAllowance, *fShlCorThk);
}

/*************************************************************************
 Sub Name        : NOZTDLD2
 Function        : Diameter limit of reinforcement into DL, and the limit
                   normal to the wall, the smaller of 2.5 t and 2.5 tn + tp,
                   into TLNP and TLWP (corroded walls). The other arguments
                   stay as passed.
 *************************************************************************/
void NOZTDLD2(float *ANGLE, float *T, float *CAS, float *DP, float *D, float *TWOTHRDS,
              float DIA, float *THK, float *CAN, float *TP, float *DMAX, float *TMAX, float *WOA,
              float *SINBETA, float *DL, float *DLR, float *TLNP, float *TLWP, int *ICASE, int *INOZTYPE,
              float *HUBTK, float *HUBHT, float *SMALLX, float *HO, char *DESC, int Ilen, float *BEVELH)
{
    float t = *T - *CAS, tn = *THK - *CAN;
    *DL = dia_limit(DIA, tn, t);
    *TLNP = 2.5f * t < 2.5f * tn + *TP ? 2.5f * t : 2.5f * tn + *TP;
    *TLWP = *TLNP;
}
