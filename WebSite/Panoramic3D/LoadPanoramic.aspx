<%@ Page Language="C#" Inherits="Panoramic3D_LoadPanoramic" %>
