namespace Evtero.Internal.OpenGL
{
	internal static class GLSLSources
	{
		internal static class DefaultShader
		{
			public const string VertexShader = @"
attribute vec2 av_Pos;
attribute vec2 av_TexCoord;
attribute vec4 av_Color;
uniform vec4 uv_Projection;
uniform vec2 maskPosition;
uniform vec2 maskOrigin;
uniform mat2 maskMatrix;
uniform vec2 maskTexCoord;
uniform vec2 maskTexCoordScale;
uniform vec2 uf_texFix;
varying vec2 v_TexCoord;
varying vec4 v_Color;
varying vec2 v_MaskCoord;
void main()
{
	gl_Position = vec4(av_Pos * uv_Projection.xy + uv_Projection.zw, 0.0, 1.0);
	v_TexCoord = av_TexCoord + uf_texFix;
	v_Color = av_Color;
#ifdef MASK
	v_MaskCoord = (maskMatrix * (av_Pos - maskPosition) + maskOrigin) * maskTexCoordScale + maskTexCoord;
#endif
}
";

			public const string FragmentShader = @"
precision mediump float;
varying vec2 v_TexCoord;
varying vec4 v_Color;
varying vec2 v_MaskCoord;
uniform sampler2D us_0;
uniform sampler2D us_1;
uniform sampler2D us_2;
uniform sampler2D us_3;
uniform sampler2D us_M;
uniform sampler2D us_U;
uniform sampler2D us_V;
uniform sampler2D us_A;
uniform vec3 clrOffset;
uniform vec3 br;
uniform mat3 hue;
void main()
{
	vec4 color = vec4(1.0);
#ifdef TEXTURING
	color = texture2D(us_0, v_TexCoord);
#ifdef ALPHATEXTURE
	color = vec4(color.a);
#endif
#endif
#ifdef TEXTURING2
	color *= texture2D(us_1, v_TexCoord);
#endif
#ifdef TEXTURING3
	color *= texture2D(us_2, v_TexCoord);
#endif
#ifdef TEXTURING4
	color *= texture2D(us_3, v_TexCoord);
#endif
#ifdef YUVTEXTURING
	float y = texture2D(us_0, v_TexCoord).r - 0.0625;
	float u = texture2D(us_U, v_TexCoord).r - 0.5;
	float v = texture2D(us_V, v_TexCoord).r - 0.5;
	color = vec4(1.164 * y + 1.596 * v, 1.164 * y - 0.392 * u - 0.813 * v, 1.164 * y + 2.017 * u, 1.0);
#ifdef YUVALPHA
	color *= texture2D(us_A, v_TexCoord).r;
#endif
#endif
#ifdef COLORING
#ifdef REPLACE
	color = vec4(v_Color.rgb * color.a, color.a * v_Color.a);
#else
	color *= v_Color;
#endif
#endif
#ifdef COLOROFFSET
	color.rgb = clamp(color.rgb + clrOffset * color.a, 0.0, color.a);
#endif
#ifdef COLOR_ADJUST
	color.rgb = clamp(hue * color.rgb + br * color.a, 0.0, color.a);
#endif
#ifdef MASK
#ifdef MASKINVERT
	color *= 1.0 - texture2D(us_M, v_MaskCoord).a;
#else
	color *= texture2D(us_M, v_MaskCoord).a;
#endif
#endif
#ifndef PREMULTALPHA
	color.rgb *= color.a;
#endif
	gl_FragColor = color;
}
";
		}

		internal static class ImageAdjustShader
		{
			public const string FragmentShader = @"
precision mediump float;
varying vec2 v_TexCoord;
varying vec4 v_Color;
uniform sampler2D us_0;
uniform vec3 br;
uniform float ctr;
uniform vec3 middle;
uniform mat3 hue;
uniform vec3 yconv;
uniform float sat;
void main()
{
	vec4 color = texture2D(us_0, v_TexCoord);
#ifndef PREMULTALPHA
	color.rgb *= color.a;
#endif
#ifdef COLORING
	color *= v_Color;
#endif
#ifdef BRIGHTNESS
	color.rgb += br * color.a;
#endif
#ifdef CONTRAST
	color.rgb = (color.rgb - middle * color.a) * ctr + middle * color.a;
#endif
#ifdef HUE
	color.rgb = hue * color.rgb;
#endif
#ifdef SATURATION
	float luminance = dot(color.rgb, yconv);
	color.rgb = mix(vec3(luminance), color.rgb, sat);
#endif
	gl_FragColor = vec4(clamp(color.rgb, 0.0, color.a), color.a);
}
";
		}

		internal static class Blur
		{
			public const string VertexShader = @"
attribute vec2 av_Pos;
attribute vec2 av_TexCoord;
uniform vec4 uv_Projection;
varying vec2 v_TexCoord;
void main()
{
	gl_Position = vec4(av_Pos * uv_Projection.xy + uv_Projection.zw, 0.0, 1.0);
	v_TexCoord = av_TexCoord;
}
";

			public const string FragmentShader = @"
precision mediump float;
varying vec2 v_TexCoord;
uniform sampler2D us_0;
uniform vec2 v_size;
uniform vec3 incolor;
uniform float uf_blurStrength;
#if defined(R7)
const int RADIUS = 7;
#elif defined(R6)
const int RADIUS = 6;
#elif defined(R5)
const int RADIUS = 5;
#elif defined(R4)
const int RADIUS = 4;
#elif defined(R3)
const int RADIUS = 3;
#elif defined(R2)
const int RADIUS = 2;
#else
const int RADIUS = 1;
#endif
void main()
{
	vec4 sum = vec4(0.0);
	for (int i = -RADIUS; i <= RADIUS; i++)
	{
		vec4 texel = texture2D(us_0, v_TexCoord + v_size * float(i));
#ifndef PREMULTALPHA
		texel.rgb *= texel.a;
#endif
		sum += texel;
	}
	sum /= float(2 * RADIUS + 1);
#ifdef REPLACE
	sum.rgb = incolor * sum.a;
#endif
	gl_FragColor = sum * uf_blurStrength;
}
";
		}
	}
}
