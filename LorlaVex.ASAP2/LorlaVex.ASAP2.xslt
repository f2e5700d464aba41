<?xml version="1.0" encoding="utf-8"?>
<!--
  The default ASAP2 template: writes an ASAP2 1.6 file from the XML that A2lWriter serializes from
  the A2l model (element names are the model's property names, enum members are the keywords).
-->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="text" encoding="utf-8"/>
  <xsl:strip-space elements="*"/>

  <xsl:variable name="nl" select="'&#10;'"/>
  <xsl:variable name="base64" select="'ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/'"/>

  <xsl:template match="/A2l">
    <xsl:value-of select="concat('ASAP2_VERSION 1 60', $nl, '/* Generated ', GenerationTimestamp, ' */', $nl, $nl)"/>
    <xsl:text>/begin PROJECT </xsl:text>
    <xsl:choose>
      <xsl:when test="string(Project/Name)">
        <xsl:value-of select="Project/Name"/>
      </xsl:when>
      <xsl:otherwise>
        <xsl:value-of select="Project/Modules/Module[1]/Name"/>
      </xsl:otherwise>
    </xsl:choose>
    <xsl:value-of select="concat(' &quot;', Project/LongIdentifier, '&quot;', $nl)"/>
    <xsl:for-each select="Project/Header">
      <xsl:value-of select="concat('  /begin HEADER &quot;', Comment, '&quot;', $nl)"/>
      <xsl:if test="Version">
        <xsl:value-of select="concat('    VERSION &quot;', Version/VersionIdentifier, '&quot;', $nl)"/>
      </xsl:if>
      <xsl:call-template name="entry">
        <xsl:with-param name="keyword" select="'PROJECT_NO'"/>
        <xsl:with-param name="value" select="ProjectNumber/ProjectNumber"/>
        <xsl:with-param name="indent" select="'    '"/>
      </xsl:call-template>
      <xsl:value-of select="concat('  /end HEADER', $nl)"/>
    </xsl:for-each>
    <xsl:apply-templates select="Project/Modules/Module"/>
    <xsl:value-of select="concat('/end PROJECT', $nl)"/>
  </xsl:template>

  <xsl:template match="Module">
    <xsl:value-of select="concat($nl, '  /begin MODULE ', Name, ' &quot;', LongIdentifier, '&quot;', $nl)"/>
    <xsl:for-each select="ModCommon">
      <xsl:value-of select="concat($nl, '    /begin MOD_COMMON &quot;', Comment, '&quot;', $nl)"/>
      <xsl:call-template name="entry">
        <xsl:with-param name="keyword" select="'BYTE_ORDER'"/>
        <xsl:with-param name="value" select="ByteOrder/ByteOrder"/>
      </xsl:call-template>
      <xsl:call-template name="entry">
        <xsl:with-param name="keyword" select="'ALIGNMENT_BYTE'"/>
        <xsl:with-param name="value" select="AlignmentByte/AlignmentBorder"/>
      </xsl:call-template>
      <xsl:call-template name="entry">
        <xsl:with-param name="keyword" select="'ALIGNMENT_WORD'"/>
        <xsl:with-param name="value" select="AlignmentWord/AlignmentBorder"/>
      </xsl:call-template>
      <xsl:call-template name="entry">
        <xsl:with-param name="keyword" select="'ALIGNMENT_LONG'"/>
        <xsl:with-param name="value" select="AlignmentLong/AlignmentBorder"/>
      </xsl:call-template>
      <xsl:call-template name="entry">
        <xsl:with-param name="keyword" select="'ALIGNMENT_FLOAT32_IEEE'"/>
        <xsl:with-param name="value" select="AlignmentFloat32/AlignmentBorder"/>
      </xsl:call-template>
      <xsl:call-template name="entry">
        <xsl:with-param name="keyword" select="'ALIGNMENT_FLOAT64_IEEE'"/>
        <xsl:with-param name="value" select="AlignmentFloat64/AlignmentBorder"/>
      </xsl:call-template>
      <xsl:value-of select="concat('    /end MOD_COMMON', $nl)"/>
    </xsl:for-each>
    <xsl:for-each select="ModPar">
      <xsl:value-of select="concat($nl, '    /begin MOD_PAR &quot;', Comment, '&quot;', $nl)"/>
      <xsl:call-template name="entry">
        <xsl:with-param name="keyword" select="'ECU_CALIBRATION_OFFSET'"/>
        <xsl:with-param name="value" select="EcuCalibrationOffset/Offset"/>
      </xsl:call-template>
      <xsl:for-each select="MemoryLayouts/MemoryLayout">
        <xsl:value-of select="concat('      /begin MEMORY_LAYOUT ', PrgType, ' ', Address, ' ', Size)"/>
        <xsl:call-template name="list">
          <xsl:with-param name="items" select="Offset"/>
        </xsl:call-template>
        <xsl:value-of select="concat(' /end MEMORY_LAYOUT', $nl)"/>
      </xsl:for-each>
      <xsl:for-each select="MemorySegments/MemorySegment">
        <xsl:value-of select="concat('      /begin MEMORY_SEGMENT ', Name, ' &quot;', LongIdentifier, '&quot; ', PrgType, ' ', MemoryType, ' ', Attribute, ' ', Address, ' ', Size)"/>
        <xsl:call-template name="list">
          <xsl:with-param name="items" select="Offset"/>
        </xsl:call-template>
        <xsl:value-of select="concat(' /end MEMORY_SEGMENT', $nl)"/>
      </xsl:for-each>
      <xsl:value-of select="concat('    /end MOD_PAR', $nl)"/>
    </xsl:for-each>
    <xsl:apply-templates select="IfDataAsap1bCcp"/>
    <xsl:apply-templates select="Characteristics/Characteristic"/>
    <xsl:apply-templates select="Measurements/Measurement"/>
    <xsl:apply-templates select="AxisPts/AxisPts"/>
    <xsl:apply-templates select="CompuMethods/CompuMethod"/>
    <xsl:apply-templates select="CompuVtabs/CompuVtab"/>
    <xsl:apply-templates select="RecordLayouts/RecordLayout"/>
    <xsl:apply-templates select="Functions/Function"/>
    <xsl:value-of select="concat($nl, '  /end MODULE', $nl)"/>
  </xsl:template>

  <!-- positional values in AMLParse order, then the keyword entries that are present -->
  <xsl:template match="IfDataAsap1bCcp">
    <xsl:value-of select="concat($nl, '    /begin IF_DATA ASAP1B_CCP', $nl)"/>
    <xsl:for-each select="Sources/CcpSource">
      <xsl:value-of select="concat('      /begin SOURCE &quot;', Name, '&quot; ', PeriodDefinitionScalingUnit, ' ', PeriodDefinitionMultiple, $nl)"/>
      <xsl:call-template name="entry">
        <xsl:with-param name="keyword" select="'DISPLAY_IDENTIFIER'"/>
        <xsl:with-param name="value" select="DisplayIdentifier"/>
        <xsl:with-param name="indent" select="'        '"/>
      </xsl:call-template>
      <xsl:for-each select="QP_BLOB">
        <xsl:value-of select="concat('        /begin QP_BLOB ', ListNumber)"/>
        <xsl:if test="Length">
          <xsl:value-of select="concat(' LENGTH ', Length)"/>
        </xsl:if>
        <xsl:if test="CanIdFixed">
          <xsl:value-of select="concat(' CAN_ID_FIXED ', CanIdFixed)"/>
        </xsl:if>
        <xsl:if test="Raster">
          <xsl:text> RASTER</xsl:text>
          <xsl:call-template name="bytes">
            <xsl:with-param name="text" select="normalize-space(Raster)"/>
          </xsl:call-template>
        </xsl:if>
        <xsl:if test="FirstPid">
          <xsl:value-of select="concat(' FIRST_PID ', FirstPid)"/>
        </xsl:if>
        <xsl:value-of select="concat(' /end QP_BLOB', $nl)"/>
      </xsl:for-each>
      <xsl:value-of select="concat('      /end SOURCE', $nl)"/>
    </xsl:for-each>
    <xsl:for-each select="Rasters/Raster">
      <xsl:value-of select="concat('      /begin RASTER &quot;', EventChannelName, '&quot; &quot;', DisplayName, '&quot; ', EventChannelNumber, ' ', PeriodDefinitionScalingUnit, ' ', PeriodDefinitionMultiple, ' /end RASTER', $nl)"/>
    </xsl:for-each>
    <xsl:for-each select="Security">
      <xsl:value-of select="concat('      SEED_KEY &quot;', CalSecurityDll, '&quot; &quot;', DaqSecurityDll, '&quot; &quot;', ProgrammingSecurityDll, '&quot;', $nl)"/>
    </xsl:for-each>
    <xsl:for-each select="TpBlob">
      <xsl:value-of select="concat('      /begin TP_BLOB ', CcpVersion, ' ', BlobVerison, ' ', Cro, ' ', Dto, ' ', StationAddress, ' ', ByteOrderFlag)"/>
      <xsl:if test="BaudRate">
        <xsl:value-of select="concat(' BAUDRATE ', BaudRate)"/>
      </xsl:if>
      <xsl:if test="OptionalCommands">
        <xsl:text> OPTIONAL_CMD</xsl:text>
        <xsl:call-template name="list">
          <xsl:with-param name="items" select="OptionalCommands/*"/>
        </xsl:call-template>
      </xsl:if>
      <xsl:value-of select="concat(' /end TP_BLOB', $nl)"/>
    </xsl:for-each>
    <xsl:value-of select="concat('    /end IF_DATA', $nl)"/>
  </xsl:template>

  <xsl:template match="Characteristic">
    <xsl:value-of select="concat($nl, '    /begin CHARACTERISTIC ', Name, ' &quot;', LongIdentifier, '&quot;', $nl)"/>
    <xsl:value-of select="concat('      ', Type, ' ', Address, ' ', Deposit, ' ', Maxdiff, ' ', Conversion, ' ', LowerLimit, ' ', UpperLimit, $nl)"/>
    <xsl:call-template name="entry">
      <xsl:with-param name="keyword" select="'BIT_MASK'"/>
      <xsl:with-param name="value" select="BitMask/Mask"/>
    </xsl:call-template>
    <xsl:apply-templates select="MatrixDim"/>
    <xsl:if test="ReadOnly">
      <xsl:value-of select="concat('      READ_ONLY', $nl)"/>
    </xsl:if>
    <xsl:for-each select="AxisDescrs/AxisDescr">
      <xsl:value-of select="concat('      /begin AXIS_DESCR ', Attribute, ' ', InputQuantity, ' ', Conversion, ' ', MaxAxisPoints, ' ', LowerLimit, ' ', UpperLimit, $nl)"/>
      <xsl:call-template name="entry">
        <xsl:with-param name="keyword" select="'AXIS_PTS_REF'"/>
        <xsl:with-param name="value" select="AxisPtsRef"/>
        <xsl:with-param name="indent" select="'        '"/>
      </xsl:call-template>
      <xsl:if test="FixAxisParList">
        <xsl:text>        /begin FIX_AXIS_PAR_LIST</xsl:text>
        <xsl:call-template name="list">
          <xsl:with-param name="items" select="FixAxisParList/AxisPtsValue"/>
        </xsl:call-template>
        <xsl:value-of select="concat(' /end FIX_AXIS_PAR_LIST', $nl)"/>
      </xsl:if>
      <xsl:if test="ReadOnly">
        <xsl:value-of select="concat('        READ_ONLY', $nl)"/>
      </xsl:if>
      <xsl:value-of select="concat('      /end AXIS_DESCR', $nl)"/>
    </xsl:for-each>
    <xsl:call-template name="entry">
      <xsl:with-param name="keyword" select="'NUMBER'"/>
      <xsl:with-param name="value" select="Number/NumberOfValues"/>
    </xsl:call-template>
    <xsl:apply-templates select="ByteOrder | DisplayIdentifier"/>
    <xsl:if test="MaxRefresh">
      <xsl:value-of select="concat('      MAX_REFRESH ', MaxRefresh/ScalingUnit, ' ', MaxRefresh/Rate, $nl)"/>
    </xsl:if>
    <xsl:value-of select="concat('    /end CHARACTERISTIC', $nl)"/>
  </xsl:template>

  <xsl:template match="Measurement">
    <xsl:value-of select="concat($nl, '    /begin MEASUREMENT ', Name, ' &quot;', LongIdentifier, '&quot;', $nl)"/>
    <xsl:value-of select="concat('      ', DataType, ' ', Conversion, ' ', Resolution, ' ', Accuracy, ' ', LowerLimit, ' ', UpperLimit, $nl)"/>
    <xsl:call-template name="entry">
      <xsl:with-param name="keyword" select="'ECU_ADDRESS'"/>
      <xsl:with-param name="value" select="EcuAddress/Address"/>
    </xsl:call-template>
    <xsl:call-template name="entry">
      <xsl:with-param name="keyword" select="'BIT_MASK'"/>
      <xsl:with-param name="value" select="BitMask/Mask"/>
    </xsl:call-template>
    <xsl:apply-templates select="MatrixDim | ByteOrder | DisplayIdentifier"/>
    <xsl:if test="ReadWrite">
      <xsl:value-of select="concat('      READ_WRITE', $nl)"/>
    </xsl:if>
    <xsl:value-of select="concat('    /end MEASUREMENT', $nl)"/>
  </xsl:template>

  <xsl:template match="MatrixDim">
    <xsl:value-of select="concat('      MATRIX_DIM ', XDim, ' ', YDim, ' ', ZDim, $nl)"/>
  </xsl:template>

  <xsl:template match="ByteOrder">
    <xsl:value-of select="concat('      BYTE_ORDER ', ByteOrder, $nl)"/>
  </xsl:template>

  <xsl:template match="DisplayIdentifier">
    <xsl:value-of select="concat('      DISPLAY_IDENTIFIER ', DisplayName, $nl)"/>
  </xsl:template>

  <xsl:template match="AxisPts">
    <xsl:value-of select="concat($nl, '    /begin AXIS_PTS ', Name, ' &quot;', LongIdentifier, '&quot;', $nl)"/>
    <xsl:value-of select="concat('      ', Address, ' ', InputQuantity, ' ', Deposit, ' ', MaxDiff, ' ', Conversion, ' ', MaxAxisPoints, ' ', LowerLimit, ' ', UpperLimit, $nl)"/>
    <xsl:if test="ReadOnly">
      <xsl:value-of select="concat('      READ_ONLY', $nl)"/>
    </xsl:if>
    <xsl:value-of select="concat('    /end AXIS_PTS', $nl)"/>
  </xsl:template>

  <xsl:template match="CompuMethod">
    <xsl:value-of select="concat($nl, '    /begin COMPU_METHOD ', Name, ' &quot;', LongIdentifier, '&quot;', $nl)"/>
    <xsl:value-of select="concat('      ', ConversionType, ' &quot;', Format, '&quot; &quot;', Unit, '&quot;', $nl)"/>
    <xsl:for-each select="Coeffs">
      <xsl:value-of select="concat('      COEFFS ', A, ' ', B, ' ', C, ' ', D, ' ', E, ' ', F, $nl)"/>
    </xsl:for-each>
    <xsl:call-template name="entry">
      <xsl:with-param name="keyword" select="'COMPU_TAB_REF'"/>
      <xsl:with-param name="value" select="CompuTabRef"/>
    </xsl:call-template>
    <xsl:value-of select="concat('    /end COMPU_METHOD', $nl)"/>
  </xsl:template>

  <xsl:template match="CompuVtab">
    <xsl:value-of select="concat($nl, '    /begin COMPU_VTAB ', Name, ' &quot;', LongIdentifier, '&quot;', $nl)"/>
    <xsl:value-of select="concat('      ', ConversionType, ' ', NumberValuePairs, $nl)"/>
    <xsl:for-each select="Values">
      <xsl:value-of select="concat('      ', InVal, ' &quot;', OutVal, '&quot;', $nl)"/>
    </xsl:for-each>
    <xsl:value-of select="concat('    /end COMPU_VTAB', $nl)"/>
  </xsl:template>

  <xsl:template match="RecordLayout">
    <xsl:value-of select="concat($nl, '    /begin RECORD_LAYOUT ', Name, $nl)"/>
    <xsl:for-each select="FncValues">
      <xsl:value-of select="concat('      FNC_VALUES ', Position, ' ', DataType, ' ', IndexMode, ' ', Addressing, $nl)"/>
    </xsl:for-each>
    <xsl:for-each select="AxisPtsX">
      <xsl:value-of select="concat('      AXIS_PTS_X ', Position, ' ', DataType, ' ', IndexIncr, ' ', Addressing, $nl)"/>
    </xsl:for-each>
    <xsl:value-of select="concat('    /end RECORD_LAYOUT', $nl)"/>
  </xsl:template>

  <xsl:template match="Function">
    <xsl:value-of select="concat($nl, '    /begin FUNCTION ', Name, ' &quot;', LongIdentifier, '&quot;', $nl)"/>
    <xsl:call-template name="block">
      <xsl:with-param name="keyword" select="'DEF_CHARACTERISTIC'"/>
      <xsl:with-param name="items" select="DefCharacteristic"/>
    </xsl:call-template>
    <xsl:call-template name="block">
      <xsl:with-param name="keyword" select="'OUT_MEASUREMENT'"/>
      <xsl:with-param name="items" select="OutMeasurement"/>
    </xsl:call-template>
    <xsl:call-template name="block">
      <xsl:with-param name="keyword" select="'SUB_FUNCTION'"/>
      <xsl:with-param name="items" select="SubFunction"/>
    </xsl:call-template>
    <xsl:value-of select="concat('    /end FUNCTION', $nl)"/>
  </xsl:template>

  <!-- "keyword value" on a line of its own, when the value is there -->
  <xsl:template name="entry">
    <xsl:param name="keyword"/>
    <xsl:param name="value"/>
    <xsl:param name="indent" select="'      '"/>
    <xsl:if test="$value">
      <xsl:value-of select="concat($indent, $keyword, ' ', $value, $nl)"/>
    </xsl:if>
  </xsl:template>

  <!-- a /begin keyword ... /end keyword block with one name a line, when there are names -->
  <xsl:template name="block">
    <xsl:param name="keyword"/>
    <xsl:param name="items"/>
    <xsl:if test="$items">
      <xsl:value-of select="concat('      /begin ', $keyword, $nl)"/>
      <xsl:for-each select="$items">
        <xsl:value-of select="concat('        ', ., $nl)"/>
      </xsl:for-each>
      <xsl:value-of select="concat('      /end ', $keyword, $nl)"/>
    </xsl:if>
  </xsl:template>

  <!-- the values, each after a space -->
  <xsl:template name="list">
    <xsl:param name="items"/>
    <xsl:for-each select="$items">
      <xsl:value-of select="concat(' ', .)"/>
    </xsl:for-each>
  </xsl:template>

  <!-- XmlSerializer writes byte[] as base64: each 4 characters give 3 bytes, less one for each '=' -->
  <xsl:template name="bytes">
    <xsl:param name="text"/>
    <xsl:if test="string-length($text) &gt;= 4">
      <xsl:variable name="value" select="((string-length(substring-before($base64, substring($text, 1, 1))) * 64
        + string-length(substring-before($base64, substring($text, 2, 1)))) * 64
        + string-length(substring-before($base64, substring($text, 3, 1)))) * 64
        + string-length(substring-before($base64, substring($text, 4, 1)))"/>
      <xsl:value-of select="concat(' ', floor($value div 65536))"/>
      <xsl:if test="substring($text, 3, 1) != '='">
        <xsl:value-of select="concat(' ', floor($value div 256) mod 256)"/>
      </xsl:if>
      <xsl:if test="substring($text, 4, 1) != '='">
        <xsl:value-of select="concat(' ', $value mod 256)"/>
      </xsl:if>
      <xsl:call-template name="bytes">
        <xsl:with-param name="text" select="substring($text, 5)"/>
      </xsl:call-template>
    </xsl:if>
  </xsl:template>
</xsl:stylesheet>
